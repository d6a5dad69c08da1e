/*
 * Drives the real Game1 through its screens. Typed characters are queued for WindowInputCapturer
 * and a frame is run; the main game is stepped directly with chosen elapsed times; and mouse edges
 * are faked by writing MyMouse's fields. Each test gets a fresh game whose first frame has loaded
 * content and created GlobalInfo.mouse.
 */
using System;
using Microsoft.Xna.Framework;
using Xunit;

namespace GameDemo.Tests
{
    // The game's state is static (GlobalInfo), so all tests stay in this one class and run one at a time.
    public class GameTests : IDisposable
    {
        private readonly Game1 game = new Game1();
        private readonly MyMouse mouse;

        public GameTests()
        {
            // The character queue is static, so characters left over from an earlier test would
            // otherwise reach the name screen.
            Nuclex.WindowInputCapturer.myCharacters.Clear();
            game.RunOneFrame();
            mouse = GlobalInfo.mouse;
        }

        public void Dispose()
        {
            game.Dispose();
        }

        private void Type(string text)
        {
            foreach (char c in text)
            {
                characterType type = c == '\r' ? characterType.Enter : c == '\t' ? characterType.Tab :
                    c == '\b' ? characterType.BackSpace : characterType.Char;
                Nuclex.WindowInputCapturer.myCharacters.Add(new Character(c, type));
            }
            // One full frame passes the queued characters to whichever screen is active.
            game.RunOneFrame();
        }

        private void Update(double seconds)
        {
            // Calls MainGame directly rather than Game1.Update, so MyMouse.Update does not
            // overwrite the faked button states. The timed steps count only the elapsed time given
            // here.
            game.mainGame.Update(new GameTime(TimeSpan.Zero, TimeSpan.FromSeconds(seconds)));
        }

        // two updates: the deal, then the step after it starts
        private void EnterBoardAndDeal()
        {
            Type("me\r");
            Update(1.0);
            Update(0.0);
        }

        private void Press(float x, float y, Action update)
        {
            mouse.Position = new Vector2(x, y);
            // Moving cur into pre first mirrors MyMouse.Update, so the update sees a button edge.
            mouse.preLeftState = mouse.curLeftState;
            mouse.curLeftState = MyMouseState.LeftButtonPressed;
            update();
        }

        private void Release(float x, float y, Action update)
        {
            mouse.Position = new Vector2(x, y);
            mouse.preLeftState = mouse.curLeftState;
            mouse.curLeftState = MyMouseState.LeftButtonReleased;
            update();
        }

        private void Click(float x, float y, Action update)
        {
            Press(x, y, update);
            Release(x, y, update);
        }

        private void Click(float x, float y)
        {
            Click(x, y, () => Update(0.0));
        }

        // the card buttons stand at y=600, the first at x=200, 1000/22.5 apart
        private void ClickCard(int index)
        {
            // The click lands 10 px in and 30 px down from each button's corner, so card 3 is
            // clicked at about (343.3, 630).
            Click(210.0f + index * 1000.0f / 22.5f, 630.0f);
        }

        [Fact]
        public void StartsOnTheNameScreenWithContentLoaded()
        {
            Assert.False(GlobalInfo.bCreatePlayer);
            Assert.NotNull(game.mainGame);
            Assert.All(GlobalInfo.texture_card, texture => Assert.Equal(40, texture.Width));
            Assert.Equal(680, game.GraphicsDevice.PresentationParameters.BackBufferHeight);
        }

        [Fact]
        public void TypedNameWithTabAndBackSpaceOpensTheBoard()
        {
            Type("\bAb\t\bc");
            Assert.False(GlobalInfo.bCreatePlayer);
            Type("\r");
            // The board stays closed until Enter. The expected name fixes how the leading
            // BackSpace on an empty name, the Tab and the later BackSpace are handled.
            Assert.Equal("Ab   c", GlobalInfo.player.name);
            Assert.True(GlobalInfo.bCreatePlayer);
        }

        [Fact]
        public void DealAddsToEveryPlayerAndEnds()
        {
            Type("me\r");
            Update(0.5);
            // Halfway through the one-second deal, the count is not yet raised and the map takes
            // no clicks.
            Assert.Equal(1, GlobalInfo.player.CardNum[0]);
            Assert.Null(GlobalInfo.map.OnClick);
            // The second half completes the deal, and after the zero-time update that follows, the
            // map has a click handler.
            Update(0.5);
            Update(0.0);
            foreach (Player player in GlobalInfo.playerList)
                Assert.Equal(new[] { 2, 3, 4, 5, 6, 7, 8, 9, 10 }, player.CardNum);
            Assert.NotNull(GlobalInfo.map.OnClick);
        }

        [Fact]
        public void ChosenCardIsPlacedOnTheMapAtTheMouse()
        {
            EnterBoardAndDeal();
            Player me = GlobalInfo.player;
            ClickCard(0);
            Click(100, 120);
            ClickCard(3);
            Click(300, 320);
            Assert.Equal(new Vector2(100, 120), ((BuildCardMark)Assert.Single(me.buildCardList)).buildCardChosen.position);
            Assert.Equal(CardType.BuyLandCard, ((ActionCardMark)Assert.Single(me.actionCardList)).actionCardChosen.cardType);
            // The deal left cards 0 and 3 at 2 and 5, so each drops by one when placed.
            Assert.Equal(1, me.CardNum[0]);
            Assert.Equal(4, me.CardNum[3]);

            // none left, and dropped by a right click: nothing is placed
            me.CardNum[1] = 0;
            // With a count of 0, the chosen card is not placed.
            ClickCard(1);
            Click(100, 120);
            ClickCard(2);
            // A right-button release edge drops the chosen card 2, so the next map click places
            // nothing and its count stays 4.
            mouse.preRightState = MyMouseState.RightButtonPressed;
            mouse.curRightState = MyMouseState.RightButtonReleased;
            Update(0.0);
            // Reset so that later updates don't see the same right release again.
            mouse.preRightState = MyMouseState.RightButtonReleased;
            Click(100, 120);
            Assert.Single(me.buildCardList);
            Assert.Equal(4, me.CardNum[2]);
        }

        [Fact]
        public void CountdownEndsPlacingAndTheNextRoundDealsAndPlacesAgain()
        {
            EnterBoardAndDeal();
            // Placing lasts 30 seconds: at 29.9 s the map still takes clicks, and 0.2 s more ends
            // it.
            Update(29.9);
            Assert.NotNull(GlobalInfo.map.OnClick);
            Update(0.2);
            Assert.Null(GlobalInfo.map.OnClick);
            // Four one-second updates carry the flow through the owner step and a new deal, taking
            // card 0 from 2 to 3.
            for (int i = 0; i < 4; i++)
                Update(1.0);
            Assert.Equal(3, GlobalInfo.player.CardNum[0]);
            ClickCard(0);
            Click(100, 120);
            Assert.Single(GlobalInfo.player.buildCardList);
        }

        [Fact]
        public void BackSpaceRemovesTheLastCharacterChineseIncluded()
        {
            // Removes the whole last character, Chinese or not.
            Assert.Equal("中", SubStringHelper.BackSpaceString("中文"));
            Assert.Equal("a中", SubStringHelper.BackSpaceString("a中b"));
        }

        [Fact]
        public void ButtonClicksOnlyOnReleaseInsideAfterPressInside()
        {
            int clicks = 0;
            MyButton button = new MyButton(GlobalInfo.texture_card[0], null);
            button.position = new Vector2(10, 10);
            button.OnClick = (sender, e) => clicks++;
            Action update = () => button.Update(null);

            // Only this plain click counts: pressing outside and releasing inside does not, nor
            // does a press that leaves the button before its release.
            Click(20, 20, update);
            Press(100, 100, update);
            Release(20, 20, update);
            // pressed inside, moved out and back, released inside
            Press(20, 20, update);
            Press(100, 100, update);
            Release(20, 20, update);
            Assert.Equal(1, clicks);
        }

        [Fact]
        public void MapClicksOnlyInsideItsArea()
        {
            int clicks = 0;
            GlobalInfo.map.OnClick = (sender, e) => clicks++;
            Action update = () => GlobalInfo.map.Update(new GameTime());
            // The map is 900x600: (899,599) is inside it, (450,610) is in the card row below, and
            // (901,300) is past its right edge.
            Click(899, 599, update);
            Click(450, 610, update);
            Click(901, 300, update);
            Assert.Equal(1, clicks);
        }
    }
}
