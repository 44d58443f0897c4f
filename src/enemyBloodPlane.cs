/*
 * Health bar drawn with a TextMesh level and a scaled object instead of a sprite width. Update
 * tweens the blood object's scale to (curValue/MaxValue, 1, 1) whenever curValue drops, and hides
 * the level's parent at exactly zero. Reset removes the running TweenScale, snaps the scale back
 * to one, shows the level text and refills the values.
 */
using UnityEngine;

public class enemyBloodPlane : MonoBehaviour
{
    public GameObject blood;
    public float MaxValue;
    public float curValue;
    private int originalWidth;
    private float preValue;
    public TextMesh enemy_level;
    private bool startblood = true;
    public float bloodReduceSpeed = 0.5f;


    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {
		
        if (curValue < preValue)
        {
            if (curValue == 0)
            {
                enemy_level.transform.parent.gameObject.SetActive(false);
            }
            preValue = curValue;
            // With MaxValue 200 and curValue 50, the x scale tweens to 0.25.
            float width = (curValue / MaxValue);
			
			
				TweenScale.Begin(blood.gameObject, bloodReduceSpeed, new Vector3(width, 1, 1));
        }
    }

    public void setReduceSpeed(float speed)
    {
        bloodReduceSpeed = speed;
    }


    public void Reset(int Value, int blood_level)
    {

        Destroy(blood.GetComponent<TweenScale>());

        if (startblood)
        {
            startblood = false;
        }
        else
        {
            blood.transform.localScale = new Vector3(1, 1, 1);
        }

        // A zero-duration tween sets the scale to one at once.
        TweenScale.Begin(blood.gameObject, 0, Vector3.one);

        enemy_level.transform.parent.gameObject.SetActive(true);

        enemy_level.text = blood_level + string.Empty;

        // preValue equals curValue after this, so Update starts nothing until the value next
        // drops.
        preValue = MaxValue = Value;

        curValue = Value;
    }
}
