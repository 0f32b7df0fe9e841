/*
 * Unit tests for the AI's targeting. The first test checks that CalculateDirection calls two
 * coordinates Horizontal when they share Y and Vertical when they share X. The other tests build a
 * board with Fixtures, where fields[i, j] sits at (i, j), and place a three-field ship at X 1 to 3
 * on row Y 1. They mark some of its fields with ShotField and assert that GetNextShoot picks one
 * of an allowed set of coordinates. Results are compared by X and Y, not by object.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Statki.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Statki.Tests
{
    [TestClass]
    public class AITests
    {
        [TestMethod]
        public void ShouldCalculateCorrectDirection()
        {
            // The third case, (7,5) and (10,5), shows that the two coordinates need not touch.
            // Sharing Y alone is enough for Horizontal.
            var testCases = new Tuple<Coordinate[], Direction>[]
            {
                new Tuple<Coordinate[], Direction>(
                    new Coordinate[]
                    {
                        new Coordinate(2, 1),
                        new Coordinate(4, 1)
                    }, Direction.Horizontal),
                new Tuple<Coordinate[], Direction>(
                    new Coordinate[]
                    {
                        new Coordinate(3, 1),
                        new Coordinate(3, 2)
                    }, Direction.Vertical),
                new Tuple<Coordinate[], Direction>(
                    new Coordinate[]
                    {
                        new Coordinate(7, 5),
                        new Coordinate(10, 5)
                    }, Direction.Horizontal)
            };
            foreach(var test in testCases)
            {
                var result = AI.CalculateDirection(test.Item1);
                Assert.AreEqual(test.Item2, result);
            }
        }

        [TestMethod]
        public void PotentialFields1()
        {
            var fields = Fixtures.GenerateFieldMatrix(5);
            var ship = new Ship(new List<Field>
            {
                fields[1,1],
                fields[2,1],
                fields[3,1]
            });
            // A single hit at (1,1) gives no direction yet, so the allowed answers are its four
            // orthogonal neighbours.
            fields[1, 1].ShotField();
            List<Coordinate> potentialCoordinates = new List<Coordinate>() { fields[0,1].Coordinate,fields[1,0].Coordinate,
                                                                      fields[2,1].Coordinate,fields[1,2].Coordinate
            };
            var result = new AI().GetNextShoot(fields);
            Assert.IsTrue(potentialCoordinates.Any(c => c.X == result.X && c.Y == result.Y));
        }

        [TestMethod]
        public void PotentialFields2()
        {
            var fields = Fixtures.GenerateFieldMatrix(5);
            var ship = new Ship(new List<Field>
            {
                fields[1,1],
                fields[2,1],
                fields[3,1]
            });
            // Two hits along X set the ship's direction. Only the cells beyond each end of that
            // line are allowed: (0,1) on one side and (3,1) on the other.
            fields[1, 1].ShotField();
            fields[2, 1].ShotField();
            List<Coordinate> potentialCoordinates = new List<Coordinate>() { fields[0,1].Coordinate,fields[3,1].Coordinate };
            var result = new AI().GetNextShoot(fields);
            Assert.IsTrue(potentialCoordinates.Any(c => c.X == result.X && c.Y == result.Y));
        }

        [TestMethod]
        public void PotentialFields3()
        {
            var fields = Fixtures.GenerateFieldMatrix(4);
            var ship = new Ship(new List<Field>
            {
                fields[1,1],
                fields[2,1],
                fields[3,1]
            });
            // Every field of the ship is shot. On this 4x4 board the ship plus a one-field margin
            // covers X 0 to 3 and Y 0 to 2. That leaves only row Y 3, so the next shot is expected
            // there.
            fields[1, 1].ShotField();
            fields[2, 1].ShotField();
            fields[3, 1].ShotField();
            List<Coordinate> potentialCoordinates = new List<Coordinate>() { fields[0,3].Coordinate,fields[1,3].Coordinate,
                                                                      fields[2,3].Coordinate,fields[3,3].Coordinate};
            var result = new AI().GetNextShoot(fields);
            Assert.IsTrue(potentialCoordinates.Any(c => c.X == result.X && c.Y == result.Y));
        }
        [TestMethod]
        public void PotentialFields4()
        {
            var fields = Fixtures.GenerateFieldMatrix(10);
            var ship = new Ship(new List<Field>
            {
                fields[1,1],
                fields[2,1],
                fields[3,1]
            });
            // Nothing has been shot on this board, so the test only requires that some target
            // comes back.
            var result = new AI().GetNextShoot(fields);
            if (result == null)
                throw new Exception();
            Assert.IsTrue(result != null);
        }

    }
}
