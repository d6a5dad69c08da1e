/*
 * Defines the shared game data: tile attributes, the card kinds, a placeable card sprite, a
 * text-entry box that names the local player, the row of card buttons and a static GlobalInfo
 * holder. GlobalInfo.init builds these in order: content, mouse, players, the map, the nine card
 * textures and then the OperatingBoard. The OperatingBoard's buttons read GlobalInfo.mouse and
 * GlobalInfo.texture_card when they are created. Other classes copy these statics into their own
 * fields at construction, so init must run before any of them is built.
 */
using System;
using System.Collections;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

namespace GameDemo
{
    //地块的基本属性符
    class Attribute
    {
        /// <summary>
        /// Three integer scores per tile, all zero after construction and changed only through the
        /// properties.
        /// </summary>
        private int economy;
        public int Economy
        {
            get { return economy; }
            set { economy = value; }
        }
        private int ecology;
        public int Ecology
        {
            get { return ecology; }
            set { ecology = value; }
        }
        private int energy;
        public int Energy
        {
            get { return energy; }
            set { energy = value; }
        }
        public Attribute()
        {
            
        }

    }

    /// <summary>
    /// Step2 maps the first three kinds to card textures 0–2, the build cards, and the next three
    /// to textures 3–5, the action cards.
    /// </summary>
    enum CardType
    {
        ForestCard,
        ManufacturingCard,
        PowerStationCard,
        BuyLandCard,
        SupportCard,
        ResourceTransferCard
    }

    class Card
    {
        public int height;
        public int width;
        public Vector2 position;
        public CardType cardType;
        public int cardID;

        public int moneyCard;
        public int desLandID;
        private Texture2D texture;
        private Attribute buildCardAttribute;

        private Animation animation;
        private AnimationPlayer sprite;

        /// <summary>
        /// Size comes from the texture, so height and width set the hit box used by isInDistrict;
        /// the card sits at the origin until a caller sets position.
        /// </summary>
        public Card(Texture2D texture, CardType cardType, int cardID)
        {
            this.position = Vector2.Zero;
            this.cardType = cardType;
            this.texture = texture;
            height = texture.Height;
            width = texture.Width;
            this.cardID = cardID;
            animation = new Animation(texture, 0.1f, true);
        }
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Draws the whole texture unscaled at position; the Animation plays no part in
            // drawing.
            spriteBatch.Draw(texture, position, new Rectangle(0, 0, texture.Width, texture.Height),
                    Color.White, 0.0f, Vector2.Zero, 1.0f, SpriteEffects.None, 0.0f);
        }
        public void Update(GameTime gameTime)
        {
            sprite.PlayAnimation(animation);
        }
        /// <summary>
        /// Swaps the texture on both the card and its Animation so they match; height and width
        /// keep the first texture's size.
        /// </summary>
        public void setTexture(Texture2D texture)
        {
            this.texture = texture;
            animation.Texture = texture;
        }
        /// <summary>
        /// Strict comparisons exclude the border: a card at (10,10) sized 50×80 accepts (11,11) but
        /// rejects (10,10) and (60,50).
        /// </summary>
        public bool isInDistrict(Vector2 point)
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
    class FontInput
    {

        private Nuclex.WindowInputCapturer wic;
        private SpriteFontX sfx;
        private Texture2D inputImage;
        private string showText = string.Empty;

        /// <summary>
        /// Creates a WindowInputCapturer on the game window's handle and loads the box background
        /// from GlobalInfo.content, so GlobalInfo.init must already have run.
        /// </summary>
        public FontInput(Game game, GraphicsDeviceManager graphics)
        {
            this.wic = new Nuclex.WindowInputCapturer(game.Window.Handle, game);

            this.sfx = new SpriteFontX(@"", 18, graphics);
            this.inputImage = GlobalInfo.content.Load<Texture2D>("inputImage");
        }

        public void Update(GameTime gameTime)
        {
            // Characters wait in a static list shared by every capturer; each one is handled once
            // and then flagged IsUsed, so later frames skip it.
            foreach (Character cInfo in Nuclex.WindowInputCapturer.myCharacters)
            {
                if (!cInfo.IsUsed)
                {
                    if (cInfo.CharaterType == characterType.Char)
                    {
                        // A typed character is registered with the font so it can be rendered, and
                        // is appended to the shown text.
                        this.sfx.AddText(cInfo.Chars.ToString());
                        this.showText += cInfo.Chars.ToString();

                    }
                    else if (cInfo.CharaterType == characterType.Enter)
                    {
                        // Enter gives the typed text to GlobalInfo.player as its name and raises
                        // bCreatePlayer; the shown text is kept.
                        GlobalInfo.player.name = showText;
                        GlobalInfo.bCreatePlayer = true;
                    }
                    else if (cInfo.CharaterType == characterType.Tab)
                    {
                        this.showText += "    ";
                    }
                    else if (cInfo.CharaterType == characterType.BackSpace)
                    {
                        // Drops the last character, so "abc" becomes "ab", and an empty string
                        // stays empty.
                        this.showText = SubStringHelper.BackSpaceString(this.showText);
                    }
                    cInfo.IsUsed = true;
                }
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // The background and the text share one top-left point, so the text is drawn over the
            // image.
            spriteBatch.Draw(inputImage, new Vector2(250.0f, 200.0f),Color.White);
            spriteBatch.DrawStringX(sfx, showText, new Vector2(250.0f, 200.0f), Color.Black);
        }


    }

    /// <summary>
    /// A row of card buttons, one per GlobalInfo.texture_card entry and in the same order. A
    /// button's list index is therefore the card index that Step2 uses. The texture array is read
    /// when the board is built, so it must be loaded first.
    /// </summary>
    class OperatingBoard
    {
        private Texture2D[] texture_card = GlobalInfo.texture_card;
        public ArrayList cardButtonList;
        public OperatingBoard()
        {
            InitCardList();
        }
        public void Update(GameTime gameTime)
        {
            foreach (MyButton button in cardButtonList)
            {
                button.Update(gameTime);
            }
        }
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (MyButton button in cardButtonList)
            {
                button.Draw(gameTime, spriteBatch);
            }
        }

        private void InitCardList()
        {
            cardButtonList = new ArrayList();
            MyButton temp;
            // Spacing is 1000 / 22.5 ≈ 44.4 pixels, so nine buttons sit at x = 200, 244.4, … up to
            // about 555.6, all at y = 600.
            float distance = 1000.0f / 22.5f;
            for (int i = 0; i < texture_card.Length; i++)
            {
                // No pressed texture is given, so a pressed button keeps showing its release
                // texture.
                temp = new MyButton(texture_card[i], null);
                temp.position = new Vector2(200.0f + i * distance, 600.0f);
                cardButtonList.Add(temp);
            }
        }
    }


    class GlobalInfo
    {
        public static ArrayList cardListInMap;//地图上卡片列表
        public static ArrayList cardListInPanel;
        public static ArrayList playerList;
        public static MyMouse mouse;
        public static ContentManager content;
        public static bool bCreatePlayer;
        public static Player player;
        public static Map map;
        public static OperatingBoard operatingBoard;
        public static Texture2D[] texture_card;

        /// <summary>
        /// Step2 treats indices below buildCardNum as build cards and the next actionCardNum
        /// indices as action cards.
        /// </summary>
        public static int buildCardNum = 3;
        public static int actionCardNum = 3;
        public static int sourceCardNum = 3;

        public static void init(IServiceProvider service)
        {
            // Order matters: the mouse must exist before OperatingBoard creates its buttons, and
            // the card textures must be loaded before OperatingBoard reads them.
            content = new ContentManager(service, "Content");
            mouse = new MyMouse();
            cardListInPanel = new ArrayList();
            cardListInMap = new ArrayList();
            playerList = new ArrayList();
            bCreatePlayer = false;
            player = new Player();

            map = new Map(content.Load<Texture2D>("Terrain"), Vector2.Zero);
            texture_card = new Texture2D[9];
            texture_card[0] = content.Load<Texture2D>("card1");
            texture_card[1] = content.Load<Texture2D>("card2");
            texture_card[2] = content.Load<Texture2D>("card3");
            texture_card[3] = content.Load<Texture2D>("card4");
            texture_card[4] = content.Load<Texture2D>("card5");
            texture_card[5] = content.Load<Texture2D>("card6");
            texture_card[6] = content.Load<Texture2D>("card7");
            texture_card[7] = content.Load<Texture2D>("card8");
            // The ninth slot reuses the first card's texture.
            texture_card[8] = content.Load<Texture2D>("card1");
            operatingBoard = new OperatingBoard();
            Player tempPlayer;
            for (int i = 0; i < 4; i++)
            {
                tempPlayer = new Player();
                tempPlayer.name = "player" + i;
                // Each player starts with j + 1 copies of card j: one of card 0, two of card 1, up
                // to nine of card 8.
                for (int j = 0; j < tempPlayer.CardNum.Length; j++)
                    tempPlayer.CardNum[j] = j+1;
                tempPlayer.buildCardList = new ArrayList();
                tempPlayer.actionCardList = new ArrayList();
                playerList.Add(tempPlayer);
            }
            // The first generated player becomes the local player and replaces the Player created
            // above.
            player = (Player)playerList[0];
        }
    }
}
