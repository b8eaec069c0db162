/*
 * Warning marker that destroys its own GameObject when the owning obstacle calls DestroyWarning.
 */
using UnityEngine;

public class ObstacleWarningController : MonoBehaviour {
	
	public void DestroyWarning()
	{
		Destroy(gameObject);	
	}
}
