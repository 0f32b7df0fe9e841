/*
 * Picks the computer's next shot on a grid of fields. All fields and every hit field of a
 * not-yet-sunk ship are collected first. One such hit yields its in-bounds orthogonal neighbours
 * as candidates. Several hits are treated as a line whose direction comes from CalculateDirection,
 * and the cells just past both ends become candidates. With no such hits, every Blank field is a
 * candidate. The candidates are then narrowed to Blank cells outside any sunk ship's footprint,
 * one is returned, and an exception is thrown when none remain.
 */
namespace Statki
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Statki.Common;
    using Statki.Model;

    public class AI
    {

        //Losowy strzal
        public Coordinate GetNextShoot(Field[,] fields)
        {

            //Wszystkie pola
            var allFields = Find(fields, _ => true);

            //Znajdz wszystkie trafione pola ktore nie zatopilismy
            var trafione = Find(fields, _ => (_.FieldState == FieldState.Hit && !_.Ship.IsSunk));
            //Kandydaci

            var kandydaci = new List<Coordinate>();

            /*
            
            * Jeden trafiony nie zatopiony
                => pozostałe strzały maja sie znaleźc wokol trafionego (heurystyka)
                
               */

            if (trafione.Count() == 1)
            {

                // With a single open hit, the candidates are up to four orthogonal neighbours. For
                // example, a hit at (0,4) skips the left neighbour because 0 - 1 < 0, so at most
                // three candidates are added.
                var coord = trafione.First().Coordinate;

                /*
                 * lewy sasiad musi istniec
                 * prawy sasiad musi istniec
                 * górny sasiad musi istniec
                 * dolny sasiad musi istniec
                 */

                if (coord.X - 1 >= 0)
                {
                    kandydaci.Add(new Coordinate(coord.X - 1, coord.Y));
                }
                // The upper bound is the array length along dimension 0, so X = GetLength(0) - 1
                // is the last valid index.
                if (coord.X + 1 < fields.GetLength(0))
                {
                    kandydaci.Add(new Coordinate(coord.X + 1, coord.Y));
                }

                if (coord.Y - 1 >= 0)
                {
                    kandydaci.Add(new Coordinate(coord.X, coord.Y - 1));
                }
                if (coord.Y + 1 < fields.GetLength(1))
                {
                    kandydaci.Add(new Coordinate(coord.X, coord.Y + 1));
                }


            }
            else if (trafione.Count() > 1)
            {
                /*
                 * Trzeba okreslic w jakim kierunku jest umieszczony okret
                 * lecimy poziomo
                 * lecimy pionowo
                 */

                var dir = CalculateDirection(trafione);
                // For a horizontal line, all hits are assumed to share the first hit's Y. For hits
                // at (4,2), (5,2) and (6,2), minX is 4 and maxX is 6, so the candidates are (3,2)
                // and (7,2).
                if (dir == Direction.Horizontal)
                {
                    var commonY = trafione.First().Coordinate.Y;
                    var minX = trafione.Min(_ => _.Coordinate.X);
                    var maxX = trafione.Max(_ => _.Coordinate.X);

                    if (minX - 1 >= 0)
                    {
                        kandydaci.Add(new Coordinate(minX - 1, commonY));
                    }

                    if (maxX + 1 < fields.GetLength(0))
                    {
                        kandydaci.Add(new Coordinate(maxX + 1, commonY));
                    }


                }


                // Mirrors the horizontal case along Y, taking X from the first hit.
                if (dir == Direction.Vertical)
                {
                    var commonX = trafione.First().Coordinate.X;
                    var minY = trafione.Min(_ => _.Coordinate.Y);
                    var maxY = trafione.Max(_ => _.Coordinate.Y);

                    if (minY - 1 >= 0)
                    {
                        kandydaci.Add(new Coordinate(commonX, minY - 1));
                    }
                    if (maxY + 1 < fields.GetLength(1))
                    {
                        kandydaci.Add(new Coordinate(commonX, maxY + 1));
                    }

                }

            }
            else //Ani połowy
            {
                /*
                 * Biale, nieraczone pola
                 */
                kandydaci.AddRange(allFields.Where(_ => _.FieldState == FieldState.Blank)
                    .Select(_ => _.Coordinate));
            }




            /*
             * Zakladamy ze chcemy wykluczyc wszysktie pola okret ktore zostal zatopiony
             */
            var occupietFields = allFields.Where(_ => _.Ship != null && _.Ship.IsSunk)
                .Select(_ => _.Ship)
                .Distinct()
                .SelectMany(ship => ship.GetOccupietFields(fields))
                .Distinct()
                .ToList();

            // Cells that were already fired at are dropped here, even when they neighbour a hit.
            // So are cells of sunk ships, which leaves only Blank, untouched cells.
            kandydaci = kandydaci.Where(coord =>
                    allFields.Any(_ => _.Coordinate.X == coord.X && _.Coordinate.Y == coord.Y && _.FieldState == FieldState.Blank)
                    && !occupietFields.Any(_ => _.Coordinate.X == coord.X && _.Coordinate.Y == coord.Y))
                .ToList();

            // The list is empty when, for example, both ends of a hit line were already shot or
            // lie off the board.
            if (!kandydaci.Any())
            {
                throw new Exception("Brak mozliwych pol do wylosowania.");
            }
            return kandydaci.RandomElement();
        }

        /// <summary>
        /// Walks the whole 2D array and materialises the matches into a list, so the repeated
        /// Count, First, Min and Max calls do not re-scan the grid.
        /// </summary>
        private static IEnumerable<Field> Find(Field[,] fields, Func<Field, bool> func)
        {

            var result = new List<Field>();

            foreach (var field in fields)
            {
                if (func(field))
                {
                    result.Add(field);
                }
            }

            return result;
        }

        public static Direction CalculateDirection(IEnumerable<Field> fields)
        {
            return CalculateDirection(fields.Select(_ => _.Coordinate));

        }

        /// <summary>
        /// The direction is decided from X alone: any spread in X gives Horizontal, otherwise
        /// Vertical. A single coordinate, or (2,7) with (2,9), therefore counts as Vertical. An
        /// empty sequence makes Max throw.
        /// </summary>
        public static Direction CalculateDirection(IEnumerable<Coordinate> coordinates)
        {

            var axis_x = coordinates.Select(_ => _.X);

            if (axis_x.Max() != axis_x.Min())
            {
                return Direction.Horizontal;
            }
            else
            {
                return Direction.Vertical;
            }
        }
    }
}
