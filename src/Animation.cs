/*
 * Holds a sprite-sheet texture with a per-frame time and a looping flag. Card, District, Player
 * and Map each create one and keep its Texture in step with their own.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameDemo
{
    class Animation
    {
        private Texture2D texture;
        public Texture2D Texture
        {
            get { return texture; }
            set { texture = value; }
        }
        private float frameTime;
        public float FrameTime { get { return frameTime; } }
        private bool isLooping;
        public bool IsLooping { get { return isLooping; } }
        /// <summary>
        /// Frames are treated as squares as tall as the texture, so a 640×64 sheet gives 640 / 64 =
        /// 10 frames.
        /// </summary>
        public int FrameCount { get { return Texture.Width / FrameWidth; } }
        public int FrameWidth { get { return Texture.Height; } }
        public int FrameHeight { get { return Texture.Height; } }

        public Animation(Texture2D texture, float frameTime, bool isLooping)
        {
            this.texture = texture;
            this.frameTime = frameTime;
            this.isLooping = isLooping;
        }
    }
}
