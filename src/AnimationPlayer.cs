/*
 * Steps one Animation's frames by elapsed game time and draws the current frame. Draw itself
 * advances the frame, so the frame only moves while Draw is being called.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GameDemo
{
    //播放一个Animation的帧
    struct AnimationPlayer
    {
        private Animation animation;
        private int frameIndex;
        private float time;

        public void PlayAnimation(Animation animation)
        {
            // Picking the animation that is already playing is ignored, so calling this every
            // frame keeps its place instead of restarting at frame 0.
            if (this.animation == animation)
                return;
            this.animation = animation;
            frameIndex = 0;
            time = 0.0f;
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch, Vector2 position, SpriteEffects spriteEffects)
        {
            time += (float)gameTime.ElapsedGameTime.TotalSeconds;
            // With FrameTime 0.1 and 0.25 s stored, two frames pass and 0.05 s carries over; a
            // non-looping animation stops on its last frame.
            while (time > animation.FrameTime)
            {
                time -= animation.FrameTime;
                if (animation.IsLooping)
                    frameIndex = (frameIndex + 1) % animation.FrameCount;
                else
                    frameIndex = Math.Min(frameIndex + 1, animation.FrameCount - 1);
            }
            // Frame i sits i frame widths from the left of a single-row texture.
            Rectangle source = new Rectangle(frameIndex * animation.FrameWidth, 0,
                animation.FrameWidth, animation.FrameHeight);
            spriteBatch.Draw(animation.Texture, position, source, Color.White, 0.0f,
                Vector2.Zero, 1.0f, spriteEffects, 0.0f);
        }
    }
}
