/*
 * Handles the bounty that the seagull drops. Launch places it at the seagull, picks its sprite
 * from SelectedType and, after 0.1 seconds, Physic throws it with forces. Update keeps it above a
 * floor, and a tap hands its position to AnimatedSeagull.ClickedBounty before moving it far aside.
 */
using UnityEngine;


public class SeagullBountyItem : MonoBehaviour {

    public static SeagullBountyItem Instance;

    public tk2dSprite MySprite;
    private Rigidbody rig;

    void Awake()
    {
        Instance = this;

    }

    /// <summary>
    /// Launch uses rig and MySprite, so it must not run before Start.
    /// </summary>
    void Start()
    {
        rig = GetComponent<Rigidbody>();
        MySprite = GetComponent<tk2dSprite>();
    }

    void Update()
    {
        // Acts as a floor at local y 62.44 and stops all motion on contact.
        if (transform.localPosition.y < 62.44f)
        {  Vector3 pos = transform.localPosition; pos.y = 62.44f; transform.localPosition = pos; rig.velocity = Vector3.zero; }

    }

    public void Launch()
    {
        // Starts the 90-second tap window that AnimatedSeagull.FixedUpdate counts down.
        AnimatedSeagull.Instance.BountyTimeWaiting = 90;
        rig.velocity = new Vector3();

        // All four offer types show the same mystery box, so the reward is revealed only after the
        // tap.
        switch (AnimatedSeagull.Instance.SelectedType)
        {
            case AnimatedSeagull.REWARDTYPE.DIAMONDS:
                MySprite.SetSprite("Bounty_Diamond");
                break;

            case AnimatedSeagull.REWARDTYPE.MONEY:
                MySprite.SetSprite("Bounty_Money");
                break;

            case AnimatedSeagull.REWARDTYPE.ADFORBOOST:
                MySprite.SetSprite("Bounty_MisteryBox");
                break;

            case AnimatedSeagull.REWARDTYPE.ADFORDIAMONDS:
                MySprite.SetSprite("Bounty_MisteryBox");
                break;

            case AnimatedSeagull.REWARDTYPE.ADFORTAPPOWER:
                MySprite.SetSprite("Bounty_MisteryBox");
                break;
            case AnimatedSeagull.REWARDTYPE.HOLD_TAP_POWERUP:
                MySprite.SetSprite("Bounty_MisteryBox");
                break;
        }



        transform.position = new Vector3(AnimatedSeagull.Instance.transform.position.x, AnimatedSeagull.Instance.transform.position.y, AnimatedSeagull.Instance.transform.position.z);

        Invoke("Physic", 0.1f);
    }

    /// <summary>
    /// The side force pulls toward local x -23 in proportion to the distance: at x -27 the offset
    /// is 4, giving 100-116 to the right.
    /// </summary>
    private void Physic()
    {
        float upForce = UnityEngine.Random.Range(100, 120);
        rig.AddForce(new Vector3(0, upForce, 0));

        float currentX = transform.localPosition.x;
        float offsetX = -23 - currentX;

        float sideForce = UnityEngine.Random.Range(25, 30) * offsetX;
        rig.AddForce(new Vector3(sideForce, 0, 0));
    }


    public void OnClick()
    {
        Debug.Log("Give Me");

        // Called before the move so that reward effects appear where the bounty was.
        AnimatedSeagull.Instance.ClickedBounty(transform.position);

        transform.position -= new Vector3(10000, 1000, 0);
    }

    public void Skip()
    {
        // Moved aside as in OnClick: the floor in Update would bring it back from below.
        transform.position -= new Vector3(10000, 1000, 0);
    }
}
