/*
 * A clickable image button driven by the shared GlobalInfo.mouse. Update compares the left
 * button's previous and current states: a press inside the area shows the pressed texture, and
 * releasing that press inside raises OnClick. Moving the pointer out cancels the press. Hiding or
 * disabling the button stops Update and resets the shown texture to the release one, and the hit
 * area follows Scale.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace GameDemo
{
    class MyButton
    {
        public Vector2 position = Vector2.Zero;
        private Vector2 size;

        /// <summary>
        /// The setter also swaps the shown texture when the left button is currently up; the
        /// hit-area size is not recalculated.
        /// </summary>
        public Texture2D Release_Texture
        {
            set
            {
                release_texture = value;
                if (MyMouseState.LeftButtonReleased == mouse.curLeftState)
                    texture = release_texture;
                
            }
            get { return release_texture; }
        }
        /// <summary>
        /// A null pressed texture falls back to the release texture wherever the button would show
        /// it.
        /// </summary>
        public Texture2D Press_Texture
        {
            set
            {
                press_texture = value;
                if (MyMouseState.LeftButtonPressed == mouse.curLeftState)
                    texture = press_texture ?? release_texture;
                
            }
            get { return press_texture; }
        }
        /// <summary>
        /// Setting Scale resizes the hit area from the release texture: a 100×40 image at scale 1.5
        /// accepts clicks within 150×60.
        /// </summary>
        public float Scale
        {
            set
            {
                scale = value;
                
                size.X = release_texture.Width * scale;
                size.Y = release_texture.Height * scale;
            }
            get { return scale;}
        }
        public EventHandler OnClick
        {
            get { return onClick; }
            set { onClick = value; }
        }
        public bool IsEnable
        {
            get { return bEnable; }
            set 
            { 
                bEnable = value;
                if (!bEnable)
                {
                    texture = release_texture;
                }
            }
        }
        public bool IsHide
        {
            get { return bHide; }
            set 
            { 
                bHide = value;
                if (bHide)
                {
                    texture = release_texture;
                }
            }
        }
        private readonly MyMouse mouse = GlobalInfo.mouse;
        private Texture2D texture;
        private Texture2D release_texture = null;
        private Texture2D press_texture = null;
        private float scale = 1.0f;
        private EventHandler onClick = null;
        private bool bPress = false;
        private bool bEnable = true;
        private bool bHide = false;

        /// <summary>
        /// The release texture is required, since its size sets the initial hit area.
        /// </summary>
        public MyButton(Texture2D release_texture, Texture2D press_texture)
        {
            this.release_texture = release_texture;
            this.press_texture = press_texture;
            texture = release_texture;
            size = new Vector2(release_texture.Width, release_texture.Height);
        }
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Hidden buttons and buttons with no texture draw nothing; disabled buttons still
            // draw.
            if(!bHide && texture != null)
                spriteBatch.Draw(texture, position, new Rectangle(0, 0, texture.Width, texture.Height), 
                    Color.White, 0.0f, Vector2.Zero, scale, SpriteEffects.None, 0.0f);
        }
        public void Update(GameTime gameTime)
        {
            if (!bEnable || bHide) return;
            if (IsInDistrict(mouse.Position))
            {
                // Reacts only on edges: a press counts when the button goes from up to down this
                // frame, and a release when it goes from down to up.
                if (MyMouseState.LeftButtonPressed == mouse.curLeftState &&
                    mouse.preLeftState == MyMouseState.LeftButtonReleased)
                {
                    texture = press_texture ?? release_texture;
                    bPress = true;
                }
                else if (mouse.curLeftState == MyMouseState.LeftButtonReleased &&
                    mouse.preLeftState == MyMouseState.LeftButtonPressed)
                {
                    texture = release_texture;
                    // A release fires OnClick only if the press also started inside, so dragging
                    // onto the button and letting go does nothing.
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
                // Leaving the area while held cancels the press, so coming back and releasing
                // fires no click.
                if (bPress)
                {
                    texture = release_texture;
                    bPress = false;
                }
            }

        }
        /// <summary>
        /// Strict bounds exclude the border pixels.
        /// </summary>
        public bool IsInDistrict(Vector2 position)
        {
            if (position.X > this.position.X && position.X < this.position.X + size.X &&
                position.Y > this.position.Y && position.Y < this.position.Y + size.Y)
                return true;
            else
                return false;
        }
    }
}
