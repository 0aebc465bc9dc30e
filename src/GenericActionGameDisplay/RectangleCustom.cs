using Microsoft.Xna.Framework;

namespace GenericActionGameDisplay
{
    /// <summary>
    /// A four-cornered area that need not be square to the screen, given by its top left, bottom
    /// left, top right and bottom right corners.
    /// </summary>
    public class RectangleCustom
    {
        private Point[] corners = new Point[4];

        public void addRectCustom(Point topLeft, Point bottomLeft, Point topRight, Point bottomRight)
        {
            corners = new Point[] { topLeft, topRight, bottomRight, bottomLeft };
        }

        public bool isInsideRectangle(Point p)
        {
            bool inside = false;
            for (int i = 0, j = corners.Length - 1; i < corners.Length; j = i++)
            {
                if ((corners[i].Y > p.Y) != (corners[j].Y > p.Y) &&
                    p.X < (corners[j].X - corners[i].X) * (p.Y - corners[i].Y) / (float)(corners[j].Y - corners[i].Y) + corners[i].X)
                    inside = !inside;
            }
            return inside;
        }
    }
}
