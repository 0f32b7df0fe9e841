/*
 * Holds a field's X and Y, matching its first and second grid indices.
 */
namespace Statki.Model
{
    public class Coordinate
    {
        public int X { get; private set; }
        public int Y { get; private set; }

        public Coordinate(int x, int y)
        {
            X = x;
            Y = y;
        }
    }
}
