/*
 * Checks that Ship.GetOccupietFields returns the ship's own fields together with every
 * neighbouring field that lies on the board.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Statki.Model;
using System.Collections.Generic;

namespace Statki.Tests
{
    [TestClass]
    public class ShipTests
    {
        [TestMethod]
        public void OccupietFields()
        {
            var fields = Fixtures.GenerateFieldMatrix(4);

            var ship = new Ship(new List<Field>
            {
                fields[1,1],
                fields[1,2],
                fields[1,3]
            });

            // For a vertical ship at X 1, Y 1 to 3 on a 4x4 board, the area is X 0 to 2 and Y 0 to
            // 3, because Y 4 is off the board. CollectionAssert.AreEqual also compares order, so
            // the result must run column by column: X first, then Y.
            List<Field> wynikOccupiedField = new List<Field>()
            {
                //lewa
                 fields[0,0],
                 fields[0,1],
                 fields[0,2],
                 fields[0,3],
                //srodek
                 fields[1,0],
                 fields[1,1],
                 fields[1,2],
                 fields[1,3],
                //prawa
                 fields[2,0],
                 fields[2,1],
                 fields[2,2],
                 fields[2,3]
            };

            var occupietFields = ship.GetOccupietFields(fields);

            CollectionAssert.AreEqual(wynikOccupiedField, occupietFields);
        }
    }
}
