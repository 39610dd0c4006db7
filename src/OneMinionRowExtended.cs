    /*
     * Drives a detailed minion card that rebuilds its texts, avatar, price and hire button from
     * the minion's state every frame. SetMyMinion must run first; Update returns while no minion
     * is set. Owned minions show the acquired container with their quote, while unowned ones show
     * the price and enable hiring only when MoneyIsEnoughToUpgrade passes, and CLICKER_BASE
     * minions of a locked clicker are masked. Buy forwards to the minion's Buy, then asks the
     * minions panel to reload and plays a sound.
     */
    using UnityEngine;
    using TMPro;

    public class OneMinionRowExtended : MonoBehaviour
    {
        public OneMinionGame MyMinion;

        public GameObject goContainerNotAdquired;
        public GameObject goContainerAdquired;

        public tkUI_ButtonExtended btnHire;

        public TextMeshPro txtBtnHirePrice;
        public tk2dSprite ico_MoneyType;
        public tk2dSprite spMinionAvatar;
        public TextMeshPro txtMinionName;
        public TextMeshPro txtMinionQuote;
        public TextMeshPro txtMinionDescriptiona;
        public TextMeshPro txtAffectsTo;
        private Currency ToPrintFragmentCost;
        

        public void SetMyMinion(OneMinionGame Minion)
        {
            this.MyMinion = Minion;

            // Wraps the prestige requirement in a new Currency each time a minion is assigned,
            // then calls Rebase on it.
            ToPrintFragmentCost = new Currency();
            ToPrintFragmentCost.Value = Minion.PrestigesCost_Required;
            ToPrintFragmentCost.Rebase();
        }

        public void Buy()
        {
            // Already owned minions are ignored, so clicks after hiring do nothing.
            if (this.MyMinion.Unlocked == false)
            {
                this.MyMinion.Buy();
                UI_Manager.Instance.Panel_Minions.CheckReload();

                SoundManager.Instance.PlaySFX_Clash01();
            }
        }

       

        private void Update()
        {
            if (MyMinion == null)
            {
                return;
            }

            if (MyMinion.Unlocked)
            {
                goContainerAdquired.SetActive(true);
                goContainerNotAdquired.SetActive(false);

                txtMinionName.text = this.MyMinion.MinionName;
                txtMinionQuote.text = this.MyMinion.Quote;
                txtMinionDescriptiona.text = this.MyMinion.Description;
                spMinionAvatar.SetSprite("minions" + this.MyMinion.Image + "Small");

                // CLICKER_FREE matches neither branch, so txtAffectsTo keeps whatever text it had
                // before.
                if (MyMinion.MyType == OneMinionGame.MinionType.CLICKER_BASE)
                {
                    txtAffectsTo.text = "to " + this.MyMinion.MyClickerGame.ClickerName;
                }
                else if (MyMinion.MyType == OneMinionGame.MinionType.AFFECTS_ALL)
                {
                    txtAffectsTo.text = "All Clickers";
                }
            }
            else
            {
                goContainerAdquired.SetActive(false);
                goContainerNotAdquired.SetActive(true);

                txtMinionName.text = this.MyMinion.MinionName;
                txtMinionDescriptiona.text = this.MyMinion.Description;
                txtMinionQuote.text = "Hire me to unlock!";

                if (MyMinion.MyType == OneMinionGame.MinionType.CLICKER_BASE)
                {
                    txtAffectsTo.text = "to " + this.MyMinion.MyClickerGame.ClickerName;
                }
                else if (MyMinion.MyType == OneMinionGame.MinionType.AFFECTS_ALL)
                {
                    txtAffectsTo.text = "All Clickers";
                }

                // Price text depends on MyMoneyType: money uses the cost's string, while prestige
                // minions show "3 Prestiges" for a requirement of 3.
                if (this.MyMinion.MyMoneyType == OneMinionGame.MoneyType.MONEY)
                {
                    txtBtnHirePrice.text = this.MyMinion.MoneyCost.GetString(false);
                    ico_MoneyType.SetSprite("MoneyBackgroundtop_Icon");
                }
                else if (this.MyMinion.MyMoneyType == OneMinionGame.MoneyType.FRAGMENTS)
                {
                    txtBtnHirePrice.text = this.MyMinion.PrestigesCost_Required.ToString()+" Prestiges";
                    ico_MoneyType.SetSprite("Fragment_Icon");
                    // The MONEY branch does not re-enable the icon or move the price back, so this
                    // row keeps the fragment layout if it is later given a money minion.
                    ico_MoneyType.gameObject.SetActive(false);
                    txtBtnHirePrice.transform.localPosition = new Vector3(-11.32f, 2.304f, -23.926f);
                }


                // Texts are written in layers each frame, and later steps override earlier ones:
                // an unaffordable minion gets a masked name, but the clicker check below can
                // restore it while the button stays disabled.
                if (MyMinion.MoneyIsEnoughToUpgrade())
                {
                    txtMinionQuote.text = this.MyMinion.Quote;
                    btnHire.Interactable = true;
                    spMinionAvatar.SetSprite("minions" + this.MyMinion.Image + "Small");
                }
                else
                {
                    txtMinionName.text = "?????????????";
                    btnHire.Interactable = false;
                    spMinionAvatar.SetSprite("minions" + this.MyMinion.Image + "Small");
                }

                // A locked clicker masks its CLICKER_BASE minions even when affordable: the button
                // is disabled and the quote becomes the discover hint.
                if (MyMinion.MyType == OneMinionGame.MinionType.CLICKER_BASE)
                {
                    if (this.MyMinion.MyClickerGame.Locked)
                    {
                        txtMinionName.text = "?????????????";
                        btnHire.Interactable = false;
                        spMinionAvatar.SetSprite("minions" + this.MyMinion.Image + "Small");
                        txtMinionQuote.text = "Discover '" + this.MyMinion.MyClickerGame.ClickerName + "' to reveal";
                        txtMinionQuote.color = ToolBox.HexToColor("#791919");
                        txtMinionDescriptiona.text = string.Empty;
                    }
                    else
                    {
                        txtMinionName.text = this.MyMinion.MinionName;
                        txtMinionDescriptiona.text = this.MyMinion.Description;
                        txtMinionQuote.text = this.MyMinion.Quote;
                        // The quote colour is reset here because the locked branch changes it;
                        // other types never set it and keep the last colour applied.
                        txtMinionQuote.color = ToolBox.HexToColor("#323231");
                        spMinionAvatar.SetSprite("minions" + this.MyMinion.Image + "Small");
                    }
                }
            }
        }

    }
