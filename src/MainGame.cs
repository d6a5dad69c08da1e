/*
 * Runs the in-game screen by updating and drawing the map, the card board and the turn flow, in
 * that order, each frame. The map and board are read from GlobalInfo when MainGame is built, so
 * GlobalInfo.init must run first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace GameDemo
{
    class MainGame
    {
        public Game1 parentGame;
        private readonly Map map = GlobalInfo.map;
        private readonly ContentManager content = GlobalInfo.content;
        private readonly OperatingBoard operatingBoard = GlobalInfo.operatingBoard;
        private GameFlow gameFlow;
        public MainGame(Game1 parentGame)
        {
            this.parentGame = parentGame;
            gameFlow = new GameFlow(this);
        }

        public void Update(GameTime gameTime)
        {
            map.Update(gameTime);
            operatingBoard.Update(gameTime);
            // The flow updates after the map and board, so any click callbacks the steps installed
            // have already fired this frame.
            gameFlow.Update(gameTime);
        }
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            map.Draw(gameTime, spriteBatch);
            operatingBoard.Draw(gameTime, spriteBatch);
            gameFlow.Draw(gameTime, spriteBatch);
        }

    }
}
