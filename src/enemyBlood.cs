/*
 * Enemy health bar drawn with a UISprite. Reset records the bar's full width on its first call and
 * restores that width on later calls, shows the level and refills max and current values. Update
 * tweens the width to curValue/MaxValue of the full width whenever curValue drops.
 */
using UnityEngine;

public class enemyBlood : MonoBehaviour
{
    public UISprite blood;
    public float MaxValue;
    public float curValue;
    private int originalWidth;
    private float preValue;
    public UILabel enemy_level;
    private bool startblood = true;
    public float bloodReduceSpeed = 0.5f;

    // Use this for initialization
    void Start()
    {

    }
	// Update is called once per frame
	void Update () {
	
		// Only a decrease starts a tween; a rise in curValue shows nothing until Reset.
		if(curValue < preValue)
		{
			// Only exactly zero hides the level's parent; a negative value just keeps shrinking
			// the bar.
			if(curValue == 0)
			{
				enemy_level.transform.parent.gameObject.SetActive(false);
			}
			preValue = curValue;
			// With MaxValue 200, curValue 50 and a full width of 300, the bar tweens to width 75.
			float width = (curValue / MaxValue);
			TweenWidth.Begin(blood.gameObject.GetComponent<UIWidget>(),bloodReduceSpeed,(int)(originalWidth * width));
		}
	}

	public void setReduceSpeed(float speed)
	{
		bloodReduceSpeed = speed;
	}
	
	
	public void Reset(int Value,int blood_level)
	{
		if(startblood){
			startblood = false;
			originalWidth = blood.width;
		}else{
			blood.width = originalWidth;
		}
		
		enemy_level.transform.parent.gameObject.SetActive(true);
		
		enemy_level.text = blood_level +string.Empty;
		preValue = MaxValue = Value;
		curValue = Value;
	}
}
