/*
 * Runs the repeating round as a small state machine: a deal step, a placing step and an owner
 * step. Each step is polled with Update until its IsEnd turns true, and then the next step is
 * re-armed by setting its IsEnd to false. CountDown is a seconds timer that shows the time left
 * rounded up. DistributeCard adds cards to every player after one second, while drawing the card
 * images sliding from the deck to their buttons.
 */
using System;
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameDemo
{
    //一轮:发牌(Step4),放置卡片(Step2),土地拥有者处理(Step3)
    class GameFlow
    {
        public MainGame mainGame;
        private Step4 step4;
        private Step2 step2;
        private Step3 step3;
        /// <summary>
        /// Holds 4, 2 or 3 for the step now running; Draw sends any other value to step3.
        /// </summary>
        private int nStep;

        public GameFlow(MainGame mainGame)
        {
            this.mainGame = mainGame;
            step4 = new Step4(this);
            step2 = new Step2(this);
            step3 = new Step3(this);
            nStep = 4;
            // Only the step being entered is re-armed here; each of the others is re-armed when
            // the flow reaches it.
            step4.IsEnd = false;
        }

        public void Update(GameTime gameTime)
        {
            switch (nStep)
            {
                case 4:
                    step4.Update(gameTime);
                    if (step4.IsEnd)
                    {
                        nStep = 2;
                        step2.IsEnd = false;
                    }
                    break;
                case 2:
                    step2.Update(gameTime);
                    if (step2.IsEnd)
                    {
                        nStep = 3;
                        step3.IsEnd = false;
                    }
                    break;
                case 3:
                    step3.Update(gameTime);
                    if (step3.IsEnd)
                    {
                        nStep = 4;
                        step4.IsEnd = false;
                    }
                    break;
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            if (nStep == 4)
                step4.Draw(gameTime, spriteBatch);
            else if (nStep == 2)
                step2.Draw(gameTime, spriteBatch);
            else
                step3.Draw(gameTime, spriteBatch);
        }
    }

    class CountDown
    {
        private GameFlow gameFlow;
        private Vector2 position;
        private SpriteFontX sfx;
        private float timeLeft = 0.0f;
        /// <summary>
        /// The timer counts as ended, with zero time, until StartTiming is called.
        /// </summary>
        private bool bEnd = true;
        public bool IsEnd
        {
            get { return bEnd; }
        }

        public CountDown(GameFlow gameFlow, Vector2 position)
        {
            this.gameFlow = gameFlow;
            this.position = position;
            sfx = new SpriteFontX(@"", 18, gameFlow.mainGame.parentGame.graphics);
        }

        public void StartTiming(float seconds)
        {
            timeLeft = seconds;
            bEnd = false;
        }

        public void Update(GameTime gameTime)
        {
            timeLeft -= (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Clamping at zero keeps the display from going negative, and a long frame still ends
            // the timer.
            if (timeLeft <= 0.0f)
            {
                timeLeft = 0.0f;
                bEnd = true;
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The value is rounded up, so 29.1 s left shows 30 and anything above zero shows at
            // least 1.
            spriteBatch.DrawStringX(sfx, ((int)Math.Ceiling(timeLeft)).ToString(), position, Color.Black);
        }
    }

    //发牌:每位玩家每种卡片各得cardNum张,卡片飞向操作板
    class DistributeCard
    {
        private GameFlow gameFlow;
        private int cardNum;
        private float time = 0.0f;
        private const float dealTime = 1.0f;
        private readonly Vector2 deckPosition = new Vector2(430.0f, 270.0f);
        /// <summary>
        /// Both references are taken from GlobalInfo when the object is built, so GlobalInfo must
        /// be set up first.
        /// </summary>
        private ArrayList cardButtonList = GlobalInfo.operatingBoard.cardButtonList;
        private readonly Texture2D[] texture_card = GlobalInfo.texture_card;
        private bool bEnd = true;
        public bool IsEnd
        {
            get { return bEnd; }
            // Any assignment also restarts the one-second deal, which lets the caller re-arm it
            // each round.
            set
            {
                bEnd = value;
                time = 0.0f;
            }
        }

        public DistributeCard(GameFlow gameFlow, int cardNum)
        {
            this.gameFlow = gameFlow;
            this.cardNum = cardNum;
        }

        public void Update(GameTime gameTime)
        {
            time += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Once the second has passed, every further Update deals again, so callers must stop
            // polling once IsEnd is true.
            if (time >= dealTime)
            {
                foreach (Player player in GlobalInfo.playerList)
                {
                    for (int i = 0; i < player.CardNum.Length; i++)
                        player.CardNum[i] += cardNum;
                }
                bEnd = true;
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            float progress = time / dealTime;
            for (int i = 0; i < cardButtonList.Count; i++)
            {
                // At 0.5 s the progress is 0.5, so each card image is drawn halfway from the deck
                // to its button. Card i uses texture_card[i], so that array needs an entry for
                // every button.
                Vector2 cardPosition = Vector2.Lerp(deckPosition, ((MyButton)cardButtonList[i]).position, progress);
                spriteBatch.Draw(texture_card[i], cardPosition, Color.White);
            }
        }
    }
}
