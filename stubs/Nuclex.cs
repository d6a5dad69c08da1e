// Stand-in for Nuclex's WindowInputCapturer, which hooks the Win32 window to read typed characters.
// Here the characters come from MonoGame's Window.TextInput, which gives Tab, Backspace and Enter
// as '\t', '\b' and '\r'.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

enum characterType
{
    Char,
    Enter,
    Tab,
    BackSpace
}

class Character
{
    public char Chars { get; set; }
    public characterType CharaterType { get; set; }
    public bool IsUsed { get; set; }

    public Character(char chars, characterType charaterType)
    {
        Chars = chars;
        CharaterType = charaterType;
    }
}

namespace Nuclex
{
    class WindowInputCapturer
    {
        public static List<Character> myCharacters = new List<Character>();

        public WindowInputCapturer(IntPtr handle, Game game)
        {
            game.Window.TextInput += OnTextInput;
        }

        private void OnTextInput(object sender, TextInputEventArgs e)
        {
            characterType type = characterType.Char;
            if (e.Character == '\r')
                type = characterType.Enter;
            else if (e.Character == '\t')
                type = characterType.Tab;
            else if (e.Character == '\b')
                type = characterType.BackSpace;
            myCharacters.Add(new Character(e.Character, type));
        }
    }
}
