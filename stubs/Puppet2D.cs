// Stand-in for the Puppet2D plug-in: only the global control's facing flag, which the game's scripts read and write.
using UnityEngine;

public class Puppet2D_GlobalControl : MonoBehaviour
{
	public bool flip;
}
