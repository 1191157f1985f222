/// <summary>
/// A bullet type's properties.
/// </summary>
public class BulletDTO {
	public int MaxBulletHits;
}
