/*
 * Stores a player's name, card counts and lists of placed cards, with an optional sprite that is
 * hit-tested and drawn like District.
 */
using System.Collections;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GameDemo
{
    class Player
    {
        public int id;
        public string name;
        public int width;
        public int height;
        public Vector2 position;
        /// <summary>
        /// Count of each of the nine card kinds, indexed like GlobalInfo.texture_card. Step2
        /// refuses a card whose count is zero or less and decrements the count when the card is
        /// placed.
        /// </summary>
        public int[] CardNum = new int[9];
        public ArrayList buildCardList;
        public ArrayList actionCardList;
        private Texture2D texture;

        private Animation animation;
        private AnimationPlayer sprite;

        /// <summary>
        /// Leaves texture and animation null, so setTexture needs a player built with the texture
        /// constructor. Width and height stay 0 here, so isInDistrict returns false for every
        /// point.
        /// </summary>
        public Player()
        {
        }
        public Player(Texture2D texture, int id)
        {
            this.id = id;
            this.texture = texture;
            animation = new Animation(texture, 0.1f, true);
            width = texture.Width;
            height = texture.Height;
            
        }

        public void setTexture(Texture2D texture)
        {
            this.texture = texture;
            animation.Texture = texture;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            sprite.Draw(gameTime, spriteBatch, position, SpriteEffects.None);
        }

        public void Update(GameTime gameTime)
        {
            sprite.PlayAnimation(animation);
        }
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
}
