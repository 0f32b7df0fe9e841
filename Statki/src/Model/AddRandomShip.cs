/*
 * Picks random positions for ships on one player's field grid. RandCoordinates returns the fields
 * for a ship of a given size that keep clear of every existing ship and the ring of fields around
 * it, diagonals included. After each collision it retries with a new start and a new direction. A
 * placed ship only counts as an obstacle once a Ship has been built on its returned fields.
 * CreateRandShip is a simpler placement that checks no other ships and appends to RandShip.
 */
using Statki.Common;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Statki.Model
{
    public class AddRandomShip
    {
        public List<Field> AllFields { get; private set; }
        public List<Field> RandShip { get; private set; }

        private Field[,] fields;
        private Random rand;
        /// <summary>
        /// Scratch position and direction shared by both placement methods; each call overwrites
        /// them.
        /// </summary>
        private int x;
        private int y;
        private Direction direction;

        public AddRandomShip(Field[,] fields)
        {
            AllFields = new List<Field>();
            RandShip = new List<Field>();
            this.fields = fields;

            // adding all Fields to allFields collection
            foreach (var field in fields)
            {
                AllFields.Add(field);
            }

            rand = new Random();
        }

        private Direction CalculateDirection()
        {
            int randomDirection = rand.Next(0, 2); //0=horizontal ; 1=vertical
            return randomDirection == 0 ? Direction.Horizontal : Direction.Vertical;
        }

        public List<Field> RandCoordinates(int actualShipAddSize)
        {
            // Every field inside any placed ship's one-field margin; Distinct removes fields
            // shared by overlapping margins.
            List<Field> occupiedArea = AllFields.Where(field => field.Ship != null).Select(field => field.Ship).Distinct().SelectMany(ship => ship.GetOccupietFields(fields)).Distinct().ToList();

            direction = CalculateDirection();

            List<Field> listOfFields = new List<Field>();

            int count = 0;

            var x_axisShipSize = direction == (Direction.Horizontal) ? actualShipAddSize : 0;
            var y_axisShipSize = direction == Direction.Horizontal ? 0 : actualShipAddSize;

            while (count < actualShipAddSize)
            {
                // On the ship's axis the start is one before the first field, since the loop
                // increments before use; bounds keep the ship inside rows 1..10 of an 11-wide board.
                x = rand.Next(x_axisShipSize > 0 ? 0 : 1, fields.GetLength(0) - x_axisShipSize);
                y = rand.Next(y_axisShipSize > 0 ? 0 : 1, fields.GetLength(1) - y_axisShipSize);

                for (int i = 0; i < actualShipAddSize; i++)
                {
                    if (direction == (Direction.Horizontal)) { x++; } else { y++; }
                    // One candidate field in the forbidden area discards the whole attempt:
                    // collected fields are dropped and a fresh direction is drawn, with the axis
                    // sizes recomputed so the next start stays in bounds.
                    if (occupiedArea.Any(field => field.Coordinate.X == x && field.Coordinate.Y == y))
                    {
                        count = 0;
                        listOfFields.Clear();
                        direction = CalculateDirection();
                        x_axisShipSize = direction == (Direction.Horizontal) ? actualShipAddSize : 0;
                        y_axisShipSize = direction == Direction.Horizontal ? 0 : actualShipAddSize;
                        break;
                    }

                    count++;
                    // Looked up by coordinate in AllFields, so the returned list holds the grid's
                    // own Field objects.
                    listOfFields.Add(AllFields.Find(f => f.Coordinate.X == x && f.Coordinate.Y == y));
                }
            }
            return listOfFields;
        }

        public List<Field> CreateRandShip(int boardDimension, int actualShipAdd)
        {
            direction = CalculateDirection();
            Field field;
            if (direction == Direction.Horizontal)
            {
                // Start is drawn from 0 to boardDimension - size - 1; for example, 10 and size 3
                // give 0..6, so the last field is at most 8, and coordinate 0 can be chosen.
                x = rand.Next(0, boardDimension - actualShipAdd);
                y = rand.Next(0, boardDimension);
                for (int i = 0; i < actualShipAdd; i++, x++)
                {
                    field = AllFields.Find(f => f.Coordinate.X == x && f.Coordinate.Y == y);
                    RandShip.Add(field);
                }
            }
            else
            {
                y = rand.Next(0, boardDimension - actualShipAdd);
                x = rand.Next(0, boardDimension);
                for (int i = 0; i < actualShipAdd; i++, y++)
                {
                    field = AllFields.Find(f => f.Coordinate.X == x && f.Coordinate.Y == y);
                    RandShip.Add(field);
                }
            }
            // RandShip is never cleared here, so repeated calls return the same list with each new
            // ship's fields appended.
            return RandShip;
        }
    }
}
