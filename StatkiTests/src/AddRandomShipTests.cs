/*
 * Checks that AddRandomShip.RandCoordinates keeps a new ship of size 3 clear of an existing ship
 * and the ring of fields around it on a 6x6 board.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Statki.Model;
using System.Collections.Generic;
using System.Linq;

namespace Statki.Tests
{
    [TestClass]
    public class AddRandomShipTests
    {
        [TestMethod]
        public void ShouldReturnCorrectCoordinatesTwo()
        {
            int shipSize = 3;
            var fields = Fixtures.GenerateFieldMatrix(6);

            var ship = new Ship(new List<Field>
            {
                fields[1, 1],
                fields[2, 1],
                fields[3, 1]
            });

            // The existing ship at (1..3, 1) blocks X 0 to 4 and Y 0 to 2. The allowed fields are
            // therefore every field with Y from 3 to 5, plus the column X 5.
            List<Field> potentialCoordinates = new List<Field>() { fields[0, 3], fields[1, 3],fields[2, 3],fields[3, 3],fields[4, 3],fields[5, 3],
                                                       fields[0, 4], fields[1, 4],fields[2, 4],fields[3, 4],fields[4, 4],fields[5, 4],
                                                       fields[0, 5], fields[1, 5],fields[2, 5],fields[3, 5],fields[4, 5],fields[5, 5],
                                                       fields[5, 0], fields[5, 1],fields[5, 2],fields[5, 3],fields[5, 4],fields[5, 5]};

            var randomCoordinates = new AddRandomShip(fields).RandCoordinates(shipSize);

            // Every returned field must match an allowed one by X and Y.
            Assert.IsTrue(
                randomCoordinates.All(c => potentialCoordinates.Any(b =>
                b.Coordinate.X == c.Coordinate.X && b.Coordinate.Y==c.Coordinate.Y)));
        }
    }
}
