using Statki.Model;

namespace Statki.Tests
{
    public class Fixtures
    {
        /// <summary>
        /// Builds an n x n board of Blank fields in which fields[i, j] has Coordinate (i, j), so
        /// tests can address squares by index.
        /// </summary>
        public static Field[,] GenerateFieldMatrix(int n)
        {
            Field[,] fields = new Field[n, n];
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < n; j++)
                {
                    var field = new Field(new Coordinate(i, j), FieldState.Blank);
                    fields[i, j] = field;
                }
            }
            return fields;
        }
    }
}
