/*
 * While IsShow is set, moves the object right at 10 units per second. Any child cloud whose world
 * x passes 480 is moved back by 800 local units, so the clouds wrap around.
 */
using UnityEngine;

public class CloudEffect : MonoBehaviour
{
	
	[HideInInspector]
	public bool IsShow = false;
	

	
    void LateUpdate()
    {
		if(!IsShow)
		{
			return;
		}
		
		transform.Translate(Vector3.right * 10 * Time.deltaTime);
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform cloud = transform.GetChild(i);
            if (cloud.position.x > 480)
            {
                cloud.localPosition -= new Vector3(800, 0, 0);
            }
        }
    }

	
}
