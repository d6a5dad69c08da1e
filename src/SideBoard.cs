/*
 * Implements turn steps and their helpers. Step2 runs a 30-second placement phase: setting IsEnd
 * to false installs click handlers on the map and each card button, and a card click selects a
 * kind the player still holds. A map click then drops that card at the pointer into the player's
 * build or action list, a right-click cancels the selection, and the handlers are removed when the
 * countdown ends. Step3 ends on its first update, Step4 defers to a card-dealing routine, and Map
 * turns a press and release inside its 900×600 area into an OnClick event.
 */
using System;
using System.Collections;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GameDemo
{
    /// <summary>
    /// Records a placed build card; Step2 fills in only buildCardChosen.
    /// </summary>
    class BuildCardMark
    {
        public Card buildCardChosen;
        public Vector2 position;
    }
    /// <summary>
    /// Step2 sets only actionCardChosen here; moneyCardNum and LandID keep their defaults.
    /// </summary>
    class ActionCardMark
    {
        public int moneyCardNum;
        public Card actionCardChosen;
        public int LandID;
    }

    class BuyersInformation
    {
        public int BuyerID;
        public int moneyCardNum;
    }
    //help for Step4
    class CompeteInformation
    {
        //lands belong to one owner may differ
        public int[] supportMoneyCards;
        public BuyersInformation[] bestBuyers;
        /// <summary>
        /// Both arrays get one slot per land; bestBuyers slots stay null and supportMoneyCards
        /// slots stay zero until filled.
        /// </summary>
        public CompeteInformation(int landNum)
        {
            
            supportMoneyCards = new int[landNum];
            bestBuyers = new BuyersInformation[landNum];
        }
    }
    /// <summary>
    /// Delegates to a DistributeCard instance: setting IsEnd forwards the value to it, and Update
    /// marks the step ended once that instance reports it has ended.
    /// </summary>
    class Step4 //牌面分发
    {
        private GameFlow gameFlow;
        private DistributeCard distributeCard;
        public bool IsEnd 
        {
            set
            {
                bEnd = value;
                distributeCard.IsEnd = value;
            }
            get 
            {
                return bEnd;
            }
        }
        private bool bEnd = true;
        public Step4(GameFlow gameFlow)
        {
            this.gameFlow = gameFlow;
            distributeCard = new DistributeCard(gameFlow,1);
        }
        public void Update(GameTime gameTime)
        {
            // Once the dealer reports it has ended, it is no longer updated.
            if (distributeCard.IsEnd)
                bEnd = true;
            else
                distributeCard.Update(gameTime);
        }
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            distributeCard.Draw(gameTime, spriteBatch);
        }
        
    }
    /// <summary>
    /// Finishes at once: Update sets IsEnd to true on its first call, and Draw shows nothing.
    /// </summary>
    class Step3 //等待土地拥有者处理建造卡
    {
        private GameFlow gameFlow;
        private bool bEnd = true;
        public bool IsEnd
        {
            set
            {
                bEnd = value;
            }
            get
            {
                return bEnd;
            }
        }
        public Step3(GameFlow gameFlow)
        {
            this.gameFlow = gameFlow;
            bEnd = true;
        }
        public void Update(GameTime gameTime)
        {
            bEnd = true;
        }
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            
        }

    }
    enum Step2State
    {
        Idle,
        BuildCardChosen,
        ActionCardChosen
    }
    class Step2 //卡片放置,定时放置卡片
    {
        private GameFlow gameFlow;
        private CountDown timing;
        private Step2State step2State;
        private bool bEnd = true;
        private BuildCardMark tempBuildCardMark;
        private ActionCardMark tempActionCardMark;
        /// <summary>
        /// Setting IsEnd to false starts the step: it starts a 30-second countdown and points the
        /// map and every card button at this step's handlers. Setting it to true only changes the
        /// flag and leaves the handlers in place.
        /// </summary>
        public bool IsEnd
        {
            get { return bEnd; }
            set
            {
                bEnd = value;
                if (!bEnd)
                {
                    timing.StartTiming(30.0f);
                    map.OnClick = OnClickMap;
                    foreach (MyButton cardButton in cardButtonList)
                    {
                        cardButton.OnClick = OnClickCard;
                    }
                }
            }
        }

        /// <summary>
        /// Index of the selected card in cardButtonList and texture_card, or -1 when no card is
        /// held.
        /// </summary>
        private int nPressCardType = -1;
        /// <summary>
        /// These fields copy GlobalInfo values when Step2 is built, so GlobalInfo.init must have
        /// run; later reassignments of those statics are not seen here.
        /// </summary>
        private ArrayList cardButtonList = GlobalInfo.operatingBoard.cardButtonList;
        private readonly MyMouse mouse = GlobalInfo.mouse;
        private readonly Player myself = GlobalInfo.player;
        private readonly Texture2D[] texture_card = GlobalInfo.texture_card;
        private readonly Map map = GlobalInfo.map;

        public Step2(GameFlow gameFlow)
        {
            this.gameFlow = gameFlow;
            bEnd = true;
            step2State = Step2State.Idle;
            timing = new CountDown(gameFlow, new Vector2(300, 30));
        }

        public void Update(GameTime gameTime)
        {
            timing.Update(gameTime);
            // When the countdown finishes, the handlers are cleared, so clicks are ignored until
            // IsEnd is set to false again.
            if (timing.IsEnd)
            {
                map.OnClick = null;
                foreach (MyButton cardButton in cardButtonList)
                {
                    cardButton.OnClick = null;
                }
                bEnd = true;
            }
            if(nPressCardType >= 0)
            {
                // A right-button release drops the selected card without spending it.
                if (mouse.preRightState == MyMouseState.RightButtonPressed &&
                    mouse.curRightState == MyMouseState.RightButtonReleased)
                {
                    step2State = Step2State.Idle;
                    nPressCardType = -1;
                }
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            timing.Draw(gameTime, spriteBatch);
            // The held card follows the pointer; placed cards are drawn after it and appear on
            // top.
            DrawMouseCard(gameTime, spriteBatch);
            foreach (BuildCardMark buildCardMark in myself.buildCardList)
            {
                buildCardMark.buildCardChosen.Draw(gameTime, spriteBatch);
            }
            foreach (ActionCardMark actionCardMark in myself.actionCardList)
            {
                actionCardMark.actionCardChosen.Draw(gameTime, spriteBatch);
            }

        }
        //发牌完成进入阶段2后的回调函数
        private void OnClickCard(object obj, EventArgs e)
        {
            // Card clicks are ignored while a card is already held, so the player must place it or
            // right-click first.
            if(step2State == Step2State.Idle)
            {
                int nIndex;
                // Finds the clicked button by reference; its index is the card kind, so the fourth
                // button gives index 3.
                for (nIndex = 0; nIndex < cardButtonList.Count; ++nIndex)
                {
                    if (cardButtonList[nIndex] == obj)
                        break;
                }
                if (nIndex == cardButtonList.Count) return;
                // Only kinds the player still holds can be picked.
                if (myself.CardNum[nIndex] <= 0)
                    return;
                nPressCardType = nIndex;
                // With three build and three action kinds, indices 0–2 choose build mode and 3–5
                // choose action mode. Index 6 or more is stored but leaves the state Idle, so map
                // clicks ignore it while the card still follows the pointer.
                if (nPressCardType < GlobalInfo.buildCardNum)//build
                {
                    step2State = Step2State.BuildCardChosen;
                }
                else if (nPressCardType < GlobalInfo.buildCardNum + GlobalInfo.actionCardNum)//action
                {
                    step2State = Step2State.ActionCardChosen;
                }

            }
        }

        private void OnClickMap(object obj, EventArgs e)
        {
            // Nothing happens unless a build or action card is held.
            if (step2State == Step2State.ActionCardChosen || step2State == Step2State.BuildCardChosen)
            {
                if (nPressCardType < 0 || !CanLocateCard(mouse.Position))
                {
                    return;
                }
         
                // Placing a card costs one copy, so a count of 2 drops to 1.
                myself.CardNum[nPressCardType]--;
                if (step2State == Step2State.BuildCardChosen)
                {
                    tempBuildCardMark = new BuildCardMark();
                    // Each build index maps to its own texture and CardType: 0 is forest, 1
                    // manufacturing and 2 power station.
                    switch (nPressCardType)
                    {
                        case 0:
                            tempBuildCardMark.buildCardChosen = new Card(texture_card[0], CardType.ForestCard, 0);
                            break;
                        case 1:
                            tempBuildCardMark.buildCardChosen = new Card(texture_card[1], CardType.ManufacturingCard, 1);
                            break;
                        case 2:
                            tempBuildCardMark.buildCardChosen = new Card(texture_card[2], CardType.PowerStationCard, 2);
                            break;
                        default:
                            return;
                    }
                    // The card's top-left corner goes to the pointer position at the time of the
                    // map click.
                    tempBuildCardMark.buildCardChosen.position = GlobalInfo.mouse.Position;
                    myself.buildCardList.Add(tempBuildCardMark);
                    // Clearing the selection here lets the next card click pick a card again.
                    step2State = Step2State.Idle;
                    nPressCardType = -1;
                }
                else if (step2State == Step2State.ActionCardChosen)
                {
                    tempActionCardMark = new ActionCardMark();
                    // Action indices 3–5 map to buy land, support and resource transfer.
                    switch (nPressCardType)
                    {
                        case 3:
                            tempActionCardMark.actionCardChosen = new Card(texture_card[3], CardType.BuyLandCard, 3);
                            break;
                        case 4:
                            tempActionCardMark.actionCardChosen = new Card(texture_card[4], CardType.SupportCard, 4);
                            break;
                        case 5:
                            tempActionCardMark.actionCardChosen = new Card(texture_card[5], CardType.ResourceTransferCard, 5);
                            break;
                        default:
                            return;
                    }
                    tempActionCardMark.actionCardChosen.position = GlobalInfo.mouse.Position;
                    myself.actionCardList.Add(tempActionCardMark);
                    step2State = Step2State.Idle;
                    nPressCardType = -1;
                }
            }
        }

        /// <summary>
        /// Accepts every position, so location never blocks placement.
        /// </summary>
        private bool CanLocateCard(Vector2 position)
        { 
            return true;
        }

        private void DrawMouseCard(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The held card is drawn at 70% size with its top-left corner at the pointer.
            if (nPressCardType < 0) return;
            spriteBatch.Draw(texture_card[nPressCardType], mouse.Position,
                new Rectangle(0, 0, texture_card[nPressCardType].Width,
                    texture_card[nPressCardType].Height), Color.White, 0,
                Vector2.Zero, 0.7f, SpriteEffects.None, 0);
        }
    }
    class SubStringHelper
    {
        /// <summary>
        /// Returns the text without its last character, because the loop stops one short of the
        /// end: "abc" gives "ab", and an empty string gives an empty string.
        /// </summary>
        public static string BackSpaceString(string stringToBackSpace)
        {

            System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex("[\u4e00-\u9fa5]+",
                System.Text.RegularExpressions.RegexOptions.Compiled);

            char[] chars = stringToBackSpace.ToCharArray();

            System.Text.StringBuilder sbstr = new System.Text.StringBuilder();

            int count = 0;

            for (int i = 0; i < chars.Length - 1; i++)
            {

                // The regex tests for CJK ideographs, but both branches append the same character,
                // so the match does not change the result.
                if (regex.IsMatch(chars[i].ToString()))
                {

                    sbstr.Append(chars[i]);
                    count = count + 2;

                }
                else
                {

                    sbstr.Append(chars[i]);
                    count = count + 1;

                }


            }

            return sbstr.ToString();

        }


    }

    /// <summary>
    /// The board background; it reports clicks on its area through OnClick, which Step2 sets and
    /// clears.
    /// </summary>
    class Map
    {
        private Texture2D texture;
        private Vector2 position;
        private int width, height;
        private Animation animation;
        private AnimationPlayer sprite;
        private Rectangle backRec;
        private readonly MyMouse mouse = GlobalInfo.mouse;
        private EventHandler onClick = null;
        private bool bPress = false;
        public EventHandler OnClick
        {
            get { return onClick; }
            set { onClick = value; }
        }
        public Map(Texture2D texture, Vector2 position)
        {
            this.position = position;
            this.texture = texture;
            // Drawing and hit-testing use a fixed 900×600 area rather than the texture's size.
            width = 900;
            height = 600;
            backRec = new Rectangle(0, 0, width, height);
            animation = new Animation(texture, 0.1f, true);

        }
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The texture is stretched into backRec at the origin, so position has no effect on
            // drawing.
            spriteBatch.Draw(texture,backRec,Color.White);
        }

        public void Update(GameTime gameTime)
        {
            sprite.PlayAnimation(animation);
            // Same edge logic as MyButton: a press inside followed by a release inside raises
            // OnClick, and leaving the area drops the press.
            if (IsInDistrict(mouse.Position))
            {
                if (MyMouseState.LeftButtonPressed == mouse.curLeftState &&
                    mouse.preLeftState == MyMouseState.LeftButtonReleased)
                {
                    bPress = true;
                }
                else if (mouse.curLeftState == MyMouseState.LeftButtonReleased &&
                    mouse.preLeftState == MyMouseState.LeftButtonPressed)
                {
                    if (bPress)
                    {
                        bPress = false;
                        if (OnClick != null)
                            OnClick(this, null);
                    }
                }
            }
            else
            {
                bPress = false;
            }
        }
        public bool IsInDistrict(Vector2 point)
        {
            if (point.X < position.X + width && point.X > position.X &&
                point.Y < position.Y + height && point.Y > position.Y)
            {
                return true;
            }
            else
                return false;
        }
    }

    /// <summary>
    /// Plain fields with no behavior; nCard stays null until a caller assigns an array.
    /// </summary>
    public class TradeInfo
    {
        public int nID;
        public int[] nCard;
        public int nGiveCardCnt;
        public int nWantCardCnt;

    }
}
