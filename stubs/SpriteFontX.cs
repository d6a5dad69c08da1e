// Stand-in for SpriteFontX, an outside XNA font library that can't be had here.
// It keeps the calls the game makes and hands the drawing on to FontStashSharp;
// an empty font name means Debian's DejaVuSans.
using System.IO;
using FontStashSharp;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

class SpriteFontX
{
    private const string DefaultFont = "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf";
    public SpriteFontBase font;

    public SpriteFontX(string fontName, int size, GraphicsDeviceManager graphics)
    {
        FontSystem fontSystem = new FontSystem();
        fontSystem.AddFont(File.ReadAllBytes(fontName == "" ? DefaultFont : fontName));
        font = fontSystem.GetFont(size);
    }

    //让text的字形备好
    public void AddText(string text)
    {
        font.MeasureString(text);
    }
}

static class SpriteFontXExtensions
{
    public static void DrawStringX(this SpriteBatch spriteBatch, SpriteFontX sfx, string text, Vector2 position, Color color)
    {
        sfx.font.DrawText(spriteBatch, text, position, color);
    }
}
