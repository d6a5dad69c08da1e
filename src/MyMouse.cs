/*
 * Samples the mouse once per frame and keeps the previous frame's button states beside the current
 * ones. Callers spot press and release edges by comparing the two.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace GameDemo
{
    /// <summary>
    /// Left and right share one enum; Update writes only Left values to the left fields and only
    /// Right values to the right fields.
    /// </summary>
    enum MyMouseState
    {
        LeftButtonPressed,
        LeftButtonReleased,
        RightButtonPressed,
        RightButtonReleased
    }

    class MyMouse
    {
        public MyMouseState curLeftState = MyMouseState.LeftButtonReleased;
        public MyMouseState preLeftState = MyMouseState.LeftButtonReleased;
        public MyMouseState curRightState = MyMouseState.RightButtonReleased;
        public MyMouseState preRightState = MyMouseState.RightButtonReleased;
        private Vector2 position = Vector2.Zero;
        /// <summary>
        /// The public setter and fields let code other than Update place the cursor and set button
        /// states.
        /// </summary>
        public Vector2 Position
        {
            get { return position; }
            set { position = value; }
        }

        //每帧读取鼠标,上一帧的状态存入pre
        public void Update()
        {
            MouseState state = Mouse.GetState();
            preLeftState = curLeftState;
            preRightState = curRightState;
            curLeftState = state.LeftButton == ButtonState.Pressed ?
                MyMouseState.LeftButtonPressed : MyMouseState.LeftButtonReleased;
            curRightState = state.RightButton == ButtonState.Pressed ?
                MyMouseState.RightButtonPressed : MyMouseState.RightButtonReleased;
            position = new Vector2(state.X, state.Y);
        }
    }
}
