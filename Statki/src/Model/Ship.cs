/*
 * A ship made of board fields, whose constructor links each field back to the ship. Its size, hit
 * count and sunk state are recomputed from those fields on every access. GetOccupietFields gives
 * the area around the ship that other ships must not enter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Statki.Model
{
    public class Ship
    {
        public int SizeOfShip { get { return Fields.Count; } }
        public int CountOfHitFields { get { return Fields.Count(field => field.FieldState == FieldState.Hit); } }
        public bool IsSunk { get { return CountOfHitFields == SizeOfShip; } }
        public List<Field> Fields { get; private set; }
        public Ship(List<Field> fields)
        {
            Fields = new List<Field>();
            foreach (Field field in fields)
            {
                field.AddShip(this);
                Fields.Add(field);
            }
        }

        public bool Sunk()
        {
            return CountOfHitFields == SizeOfShip;
        }

        public List<Field> GetOccupietFields(Field[,] fields)
        {
            List<Field> occupiedArea = new List<Field>();

            // The area is the ship's bounding box grown by one field each way and clamped to the
            // grid; for example, a ship at (3,5)..(5,5) yields x 2..6 and y 4..6, which is 15
            // fields.
            int minCoorBorderX = Math.Max(Fields.Select(x => x.Coordinate.X).Min() - 1, 0);
            int minCoorBorderY = Math.Max(Fields.Select(y => y.Coordinate.Y).Min() - 1, 0);

            int maxCoorBorderY = Math.Min(Fields.Select(y => y.Coordinate.Y).Max() + 1, fields.GetLength(1) - 1);
            int maxCoorBorderX = Math.Min(Fields.Select(x => x.Coordinate.X).Max() + 1, fields.GetLength(0) - 1);

            for (int x = minCoorBorderX; x <= maxCoorBorderX; x++)
            {
                for (int y = minCoorBorderY; y <= maxCoorBorderY; y++)
                {
                    occupiedArea.Add(fields[x, y]);
                }
            }
            return occupiedArea;
        }

    }
}
