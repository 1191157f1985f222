/*
 * Aims and fires a turret. In LateUpdate, while the mouse or a touch is held, a raycast from cam
 * decides whether the press is on the fire button; anywhere else, the object rotates around z
 * toward the pointer. Each press of the fire button fires one pooled Bullet, because isFireActive
 * is cleared on firing and set again only on release. counterBullet caps shots at maxBullets, and
 * OnGUI draws how many are left.
 */
using UnityEngine;

public class HeroTankScript : MonoBehaviour {
	
	public Camera cam;	
	public Bullet BulletPrefab;
	private int counterBullet;
	
	public GUIStyle textStyle;
    public float BULLETSPEED;
	public Transform Target;
	public float RotationSpeed;
	
	private Quaternion _lookRotation;
	private Vector3 _direction;
	
	public int maxBullets = 10;
	private bool isFireActive = true;

	// Use this for initialization
	void Start () {
		// The pool must exist before FireBulletButtonPressed spawns from it.
		ObjectPool.CreatePool<Bullet>(BulletPrefab);
	}
	
	// Update is called once per frame
	void  LateUpdate () {
		
		if (Input.GetMouseButton(0)) {
			GameObject touchedGameObj = GetTouchedGameObj(Input.mousePosition);

			if(touchedGameObj != null && touchedGameObj.tag == "FireButton")
			{
				if(isFireActive)
				{
					FireBulletButtonPressed();
					isFireActive = false;
				}
			}
			else
			{
				float angle = UtilMethods.getAngle(UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition), transform.position);
				float angleInDegrees = Mathf.Rad2Deg*angle;
				transform.localRotation = Quaternion.Euler(  0f, 0f,  angleInDegrees );
			}
						
		} else {
			isFireActive = true;
		}	
	}
	
	public GameObject GetTouchedGameObj(Vector3 tapPosition)
	{
		if(cam!=null)
		{
			RaycastHit hit;
			// The ray reaches twice the camera's far clip distance. A miss or a missing camera
			// returns null.
			if (Physics.Raycast (cam.ScreenPointToRay (tapPosition), out hit, cam.far*2))
			{
				return hit.transform.gameObject;
			}
			else
			{
				return null;
			}
		}
		else
			return null;
	}
	
	
	void OnGUI () {
		GUI.Label(new Rect(500, 10, 30, 300), "Bullets : "+(maxBullets - counterBullet) , textStyle);
	}

	public void FireBulletButtonPressed(){
		if(maxBullets>counterBullet)
		{	
			counterBullet++;
			
			// Bullets start at the first child and are pushed from this object's centre toward
			// that child, so the child's offset sets the firing direction.
			Vector3 BulletStartPosition = base.gameObject.transform.GetChild(0).position;  
			
			Bullet b = ObjectPool.Spawn<Bullet>(
				BulletPrefab,
				BulletStartPosition,
				transform.rotation
				);
		
			b.resetBullet();
			
			b.gameObject.rigidbody2D.AddForce((BulletStartPosition - transform.position).normalized * BULLETSPEED,ForceMode2D.Impulse);
		}
		else
		{
			print("No More Bullets");
		}
	}
}
