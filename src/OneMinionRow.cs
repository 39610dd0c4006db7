    /*
     * Each frame copies the assigned minion's name, description and owned state into one list row,
     * showing the check mark when owned; Update does nothing until SetMyMinion supplies a minion.
     */
    using UnityEngine;
    using TMPro;

    public class OneMinionRow : MonoBehaviour
    {
        public OneMinionGame MyMinion;

        public tk2dSprite spCheckAdquired;
        public tk2dSprite spMinionAvatar;
        public TextMeshPro txtMinionName;
        public TextMeshPro txtMinionDescription;
        public TextMeshPro txtMinionQuote;


        public void SetMyMinion(OneMinionGame Minion)
        {
            this.MyMinion = Minion;
        }

        private void Update()
        {
            if (MyMinion == null)
            {
                return;
            }

            spCheckAdquired.gameObject.SetActive(this.MyMinion.Unlocked);

            txtMinionName.text = this.MyMinion.MinionName;
            txtMinionDescription.text = this.MyMinion.Description;

            if (MyMinion.Unlocked)
            {
                // Sprite names come from the minion's Image: owned uses the "Small" suffix, not
                // owned the "SmallAdcquired" one.
                spMinionAvatar.SetSprite("minions" + this.MyMinion.Image + "Small");
            }
            else
            {
                spMinionAvatar.SetSprite("minions" + this.MyMinion.Image + "SmallAdcquired");
            }
        }

    }
