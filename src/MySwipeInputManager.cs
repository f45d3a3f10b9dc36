using UnityEngine;

public class MySwipeInputManager : MonoBehaviour {

	private Vector2 fp;   //First touch position
	private Vector2 lp;   //Last touch position

	void Update () 
	{
		foreach (Touch touch in Input.touches) 
		{
			if (touch.phase == TouchPhase.Began) 
			{
				fp = touch.position;
				lp = touch.position;
			}
			if (touch.phase == TouchPhase.Moved) 
			{
				lp = touch.position;
			}
			if (touch.phase == TouchPhase.Ended) 
			{
					// The larger of the two axis movements sets the gesture; a horizontal move of
					// 80 pixels or less logs nothing.
					if (Mathf.Abs(lp.x - fp.x) > Mathf.Abs(lp.y - fp.y)) 
					{
						if (fp.x - lp.x > 80f)  
						{
							Debug.Log ("My Left");
						}
						else if (fp.x - lp.x < -80f) 
						{
							Debug.Log ("My Right");
						}
					} 
					else 
					{
						// A vertical move of 80 pixels or less, such as a tap, logs nothing either.
						if (fp.y - lp.y < -80f) 
						{
							Debug.Log ("My Up");
						}
						else if (fp.y - lp.y > 80f) 
						{
							Debug.Log ("My Down");
						}
					}
			}
		}
	}

}
