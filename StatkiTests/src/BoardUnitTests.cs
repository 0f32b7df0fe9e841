/*
 * Tests for FieldClickCheckerPlanning during ship placement. The checker collects fields through
 * AddFieldToList, and AddCurrentShip turns that collection into a ship in the Gameplay's
 * ShipCollectionPlayer1. As these tests show, CheckIfFieldContainShip returns true for a field
 * added to the checker. It returns false for null, and false for a field that belongs to a Ship
 * but was never added to this checker.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Statki.Model;
using System.Collections.Generic;

namespace Statki.Tests
{
    [TestClass]
    public class BoardUnitTests
    {
        [TestMethod]
        public void AddCurrentShip_Added()
        {
            var gameplay = new Gameplay();
            var checker = new FieldClickCheckerPlanning(gameplay);
            // Four fields, (1,0) to (1,3), share X, so together they make one vertical ship of
            // length four.
            for (int i = 0; i < 4; i++)
                checker.AddFieldToList(new Field(new Coordinate(1, i), FieldState.Blank));
            checker.AddCurrentShip();

            Assert.AreEqual(gameplay.ShipCollectionPlayer1.Count, 1);
        }

        [TestMethod]
        public void CheckIf_FieldClickCheckerPlanning_MethodCheckFieldIfIsClickedOrContainShip_false1()
        {
            // A null Gameplay is enough here, because these tests never call AddCurrentShip.
            var checker = new FieldClickCheckerPlanning(null);
            Assert.AreEqual(checker.CheckIfFieldContainShip(null), false);
        }

        [TestMethod]
        public void CheckIf_FieldClickCheckerPlanning_MethodCheckFieldIfIsClickedOrContainShip_true()
        {
            var field = new Field(new Coordinate(1, 2), FieldState.Blank);

            var checker = new FieldClickCheckerPlanning(null);
            checker.AddFieldToList(field);
            Assert.AreEqual(checker.CheckIfFieldContainShip(field), true);
        }

        [TestMethod]
        public void CheckIf_FieldClickCheckerPlanning_MethodCheckFieldIfIsClickedOrContainShip_false2()
        {
            var field = new Field(new Coordinate(1, 2), FieldState.Blank);

            List<Field> list = new List<Field>
            {
                field
            };
            // The field belongs to this Ship but is never given to the checker.
            var ship = new Ship(list);

            var checker = new FieldClickCheckerPlanning(null);
            Assert.AreEqual(checker.CheckIfFieldContainShip(field), false);
        }
    }
}
