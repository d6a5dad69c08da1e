/*
 * Sets up a 900x680 window and sends each frame's update and draw to either the name-entry screen
 * or the main game, as chosen by GlobalInfo.bCreatePlayer. The shared mouse is refreshed before
 * either screen updates, and whichever screen is active draws inside one SpriteBatch Begin/End
 * pair.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameDemo
{
    class Game1 : Game
    {
        public GraphicsDeviceManager graphics;
        public MainGame mainGame;
        private FontInput fontInput;
        private SpriteBatch spriteBatch;

        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            //地图900x600,下方一排卡片
            graphics.PreferredBackBufferWidth = 900;
            graphics.PreferredBackBufferHeight = 680;
            IsMouseVisible = true;
        }

        protected override void LoadContent()
        {
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // GlobalInfo is initialised before the two screens are built, so anything they take
            // from it already exists.
            GlobalInfo.init(Services);
            fontInput = new FontInput(this, graphics);
            mainGame = new MainGame(this);
        }

        protected override void Update(GameTime gameTime)
        {
            // Read first, so the active screen sees this frame's button edges.
            GlobalInfo.mouse.Update();
            if (!GlobalInfo.bCreatePlayer)
                fontInput.Update(gameTime);
            else
                mainGame.Update(gameTime);
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.CornflowerBlue);
            spriteBatch.Begin();
            if (!GlobalInfo.bCreatePlayer)
                fontInput.Draw(gameTime, spriteBatch);
            else
                mainGame.Draw(gameTime, spriteBatch);
            spriteBatch.End();
            base.Draw(gameTime);
        }
    }
}
