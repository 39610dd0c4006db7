/*
 * Runs a zombie that walks right at 1.1 units per second and destroys itself past x = 6. A tap
 * disables its collider, pays a reward, swaps to the splat animation with the earned amount, and
 * hides both after 0.4 seconds. The dead zombie stops moving and is not destroyed by this script.
 */
using UnityEngine;
using TMPro;
using tk2dRuntime.TileMap;
using tk2dRuntime;
using System;

public class Zombie_WalkingZombie : MonoBehaviour
{

    bool IsAlive;
    public tk2dSpriteAnimator animZombie;
    public tk2dSpriteAnimator animPuaj;
    public TextMeshPro txtMoneyEarned;
    public BoxCollider collider;
    Currency valueToPrint;
    // Use this for initialization
    void Start()
    {
        valueToPrint = new Currency();
        IsAlive = true;
        txtMoneyEarned.gameObject.SetActive(false);
        // Starts from frame 0 or 1 (the int maximum is excluded), so zombies don't walk in step.
        animZombie.PlayFromFrame(UnityEngine.Random.Range(0, 2));
    }

    // Update is called once per frame
    void Update()
    {
        if (IsAlive)
        {
            transform.Translate(new Vector3(Time.deltaTime * 1.1f, 0, 0));

            if (transform.position.x > 6.0f)
            {
                Destroy(gameObject);
            }
        }
    }

    void OnMouseDown()
    {
        OnClick();
    }

    public void OnClick()
    {
        // Disabled first so a second mouse tap cannot pay again.
        collider.enabled = false;

        //Calculate the earnings:
        double Earnings = TapManager.Instance.TapPower_Calculated * UnityEngine.Random.Range(3, 5);
        // Tap power × 3 or 4 × a level from PlayerLvl to PlayerLvl + 2 × the zombie skill
        // multiplier. Example: 10 × 4 × 6 × 2 = 480 at level 5.
        Earnings *= UnityEngine.Random.Range(GameLogic.Instance.PlayerLvl, GameLogic.Instance.PlayerLvl + 3);
        Earnings *= ClickerSkill_Zombie.Instance.CurrentSkillMultiplier;

        // Below the per-second income, the reward becomes 30–60% of that income, which can be
        // lower than the computed value. Example: 480 against 1000 per second gives 300–600.
        if (Earnings < GameLogic.Instance.TotalEarningsPerSecond)
        {
            Earnings = GameLogic.Instance.TotalEarningsPerSecond * UnityEngine.Random.Range(0.3f, 0.6f);
        }
        GameLogic.Instance.AddMoney(Earnings);
        valueToPrint.Value = Earnings;
        valueToPrint.Rebase();
        //---------

        IsAlive = false;
        animZombie.gameObject.SetActive(false);
        animPuaj.gameObject.SetActive(true);
        animPuaj.Play("TapZombiePuaj");
        txtMoneyEarned.gameObject.SetActive(true);
        // The Currency value was rebased above so that this call can format the earned amount.
        txtMoneyEarned.text = "+" + valueToPrint.GetIntStringFor10KOrLess();
        SoundManager.Instance.PlaySound(SoundManager.Instance.clip_ZombieSplat, 0.6f);
        Invoke("HidePuaj", 0.4f);
        AchievementsManager.Instance.RegisterValue(EAchievementType.ZOMBIES_KILLED, 1, true);
    }

    void HidePuaj()
    {
        animPuaj.gameObject.SetActive(false);
        txtMoneyEarned.gameObject.SetActive(false);
    }
}
