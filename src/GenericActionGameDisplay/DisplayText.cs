using System;
using System.Diagnostics;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace GenericActionGameDisplay
{
    /// <summary>
    /// A block of conversation text, wrapped to a width. Animated text is typed out from the first
    /// time it is drawn; finishAnimationNow shows the rest at once.
    /// </summary>
    public class DisplayText
    {
        public static TimeSpan timePerCharacter = TimeSpan.FromMilliseconds(30);

        public Color color = Color.White;
        public Vector2 position = Vector2.Zero;
        public bool isQuestion = false;
        public bool finishAnimationNow = false;

        private string text = "";
        private bool isAnimated = false;
        private Stopwatch typingClock = new Stopwatch();

        public bool isFinishedDrawing
        {
            get { return !isAnimated || finishAnimationNow || visibleLength() >= text.Length; }
            set { isAnimated = !value; }
        }

        public void addTextRaw(string rawText, Color textColor, Vector2 textPosition, bool animate, SpriteFont font, int width)
        {
            text = wrapText(rawText ?? "", font, width);
            color = textColor;
            position = textPosition;
            isAnimated = animate;
            finishAnimationNow = false;
            typingClock.Reset();
        }

        public string getText()
        {
            if (!typingClock.IsRunning) typingClock.Start();
            return text.Substring(0, visibleLength());
        }

        private int visibleLength()
        {
            if (!isAnimated || finishAnimationNow) return text.Length;
            long shown = typingClock.ElapsedTicks * TimeSpan.TicksPerSecond / Stopwatch.Frequency / timePerCharacter.Ticks;
            return (int)Math.Min(text.Length, shown);
        }

        /// <summary>
        /// Breaks lines between words so that none is wider than width in the font, keeping empty lines
        /// and spacing; without a font the text stays as it is.
        /// </summary>
        private static string wrapText(string rawText, SpriteFont font, int width)
        {
            if (font == null) return rawText;
            StringBuilder result = new StringBuilder();
            bool firstParagraph = true;
            foreach (string paragraph in rawText.Replace("\r", "").Split('\n'))
            {
                if (!firstParagraph) result.Append('\n');
                firstParagraph = false;
                string line = null;
                foreach (string word in paragraph.Split(' '))
                {
                    if (line == null) { line = word; continue; }
                    string tryLine = line + " " + word;
                    if (line.Trim().Length > 0 && font.MeasureString(tryLine).X > width)
                    {
                        result.Append(line).Append('\n');
                        line = word;
                    }
                    else line = tryLine;
                }
                result.Append(line);
            }
            return result.ToString();
        }
    }
}
