/*
 * Drives a freshly shown Form1 per test only through its buttons, locating each cell by the Field
 * and owner in its Tag and reading the private gameplay object by reflection where the UI shows no
 * state. A test first places the player's ten ships with PlaceFleet, which marks cells and then
 * presses the add-ship button, before the change-phase button starts the battle. After that,
 * clicks on the computer's board are the player's shots, and the tests read the computer's answers
 * off the player's board. The game's end opens a modal MessageBox, so CloseMessageBoxes must run
 * before the shot that ends the game.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Statki.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Statki.Tests
{
    /// <summary>
    /// Plays the game through Form1 as Program starts it: the form is shown and only its own
    /// buttons are clicked. Each cell button carries its Field and owner in Tag.
    /// </summary>
    [TestClass]
    public class Form1Tests
    {
        // The player's fleet in the order the game asks for it, as horizontal ships {X, Y, size}
        // that do not touch.
        private static readonly int[][] fleet =
        {
            new[] { 1, 1, 4 }, new[] { 6, 1, 3 }, new[] { 1, 3, 3 }, new[] { 5, 3, 2 }, new[] { 8, 3, 2 },
            new[] { 1, 5, 2 }, new[] { 4, 5, 1 }, new[] { 6, 5, 1 }, new[] { 8, 5, 1 }, new[] { 10, 5, 1 }
        };

        private Form1 form;
        private Button addShip;
        private Button startGame;
        /// <summary>
        /// Set only by tests that call CloseMessageBoxes and null otherwise, which is why CloseForm
        /// uses the null-conditional call.
        /// </summary>
        private Timer messageTimer;

        [TestInitialize]
        public void OpenForm()
        {
            form = new Form1();
            // The form is shown because Button.PerformClick does nothing unless the button can be
            // selected, which needs a visible, enabled control; for the same reason clicks on
            // disabled cells are ignored.
            form.Show();
            addShip = (Button)form.Controls["addShipButton"];
            // The button named changePhaseButton is the one that starts the battle.
            startGame = (Button)form.Controls["changePhaseButton"];
        }

        [TestCleanup]
        public void CloseForm()
        {
            messageTimer?.Dispose();
            form.Dispose();
        }

        private IEnumerable<Button> Cells(PlayerEnum player)
        {
            // Every button in panelPlanszy must carry a Tuple<Field, PlayerEnum> tag; any other
            // tag makes the cast fail.
            return form.Controls["panelPlanszy"].Controls.OfType<Button>()
                .Where(b => ((Tuple<Field, PlayerEnum>)b.Tag).Item2 == player);
        }

        private IEnumerable<Button> PlayableCells(PlayerEnum player)
        {
            // Row 0 and column 0 hold the letter and number labels, so only coordinates 1..10 are
            // shot at or locked.
            return Cells(player).Where(b => FieldOf(b).Coordinate.X > 0 && FieldOf(b).Coordinate.Y > 0);
        }

        private static Field FieldOf(Button button)
        {
            return ((Tuple<Field, PlayerEnum>)button.Tag).Item1;
        }

        private static Gameplay GameplayOf(Form1 form)
        {
            // If the field is renamed, GetField returns null and GetValue throws
            // NullReferenceException.
            return (Gameplay)typeof(Form1).GetField("gameplay", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private Button Cell(PlayerEnum player, int x, int y)
        {
            // Single throws unless exactly one cell of that player has the coordinate.
            return Cells(player).Single(b => FieldOf(b).Coordinate.X == x && FieldOf(b).Coordinate.Y == y);
        }

        private void PlaceFleet(IEnumerable<int[]> ships)
        {
            foreach (var ship in ships)
            {
                // A ship {X, Y, size} is marked rightwards; for example {1, 1, 4} clicks (1,1),
                // (2,1), (3,1) and (4,1) before adding it.
                for (int i = 0; i < ship[2]; i++)
                    Cell(PlayerEnum.PlayerOne, ship[0] + i, ship[1]).PerformClick();
                addShip.PerformClick();
            }
        }

        /// <summary>
        /// The summary's MessageBox is modal; a timer ticking inside its loop records its text and
        /// closes it.
        /// </summary>
        private List<string> CloseMessageBoxes()
        {
            var messages = new List<string>();
            // A Windows Forms timer ticks through the message loop, so it keeps firing while the
            // modal box runs its own loop.
            messageTimer = new Timer { Interval = 50 };
            messageTimer.Tick += (sender, e) =>
            {
                // Every open form other than the board is taken for a message box; ToList copies
                // the collection because Close changes OpenForms.
                foreach (var box in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                {
                    // Mono keeps the message of its MessageBox form in this field.
                    messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            messageTimer.Start();
            // The list is empty when returned and only fills once a later shot opens a box.
            return messages;
        }

        [TestMethod]
        public void Start_ShowsBothLabelledBoardsWithButtonsDisabled()
        {
            foreach (var player in new[] { PlayerEnum.PlayerOne, PlayerEnum.PlayerTwo })
            {
                // 121 buttons are the 11 × 11 grid, label row and column included.
                Assert.AreEqual(121, Cells(player).Count());
                for (int i = 1; i <= 10; i++)
                {
                    // Column i carries the i-th letter, so i = 3 gives "C", and row i carries its
                    // number.
                    Assert.AreEqual(((char)('A' + i - 1)).ToString(), Cell(player, i, 0).Text);
                    Assert.AreEqual(i.ToString(), Cell(player, 0, i).Text);
                }
            }
            Assert.IsFalse(addShip.Enabled);
            Assert.IsFalse(startGame.Enabled);
        }

        [TestMethod]
        public void ComputerFleet_TenShipsOfTheRightSizesThatDoNotTouch()
        {
            // Fields are grouped by their Ship reference, so each group holds the cells of one
            // ship.
            var ships = Cells(PlayerEnum.PlayerTwo).Select(FieldOf).Where(f => f.Ship != null).GroupBy(f => f.Ship).ToList();

            // Sorting sizes descending compares the fleet without depending on the order the ships
            // were placed.
            CollectionAssert.AreEqual(new[] { 4, 3, 3, 2, 2, 2, 1, 1, 1, 1 }, ships.Select(s => s.Count()).OrderByDescending(n => n).ToArray());
            foreach (var ship in ships)
            {
                Assert.IsTrue(ship.All(f => f.Coordinate.X > 0 && f.Coordinate.Y > 0));
                var otherShips = ships.Where(s => s != ship).SelectMany(s => s);
                // Distance at most 1 on both axes counts diagonal contact as touching too.
                Assert.IsFalse(ship.Any(f => otherShips.Any(o => Math.Abs(o.Coordinate.X - f.Coordinate.X) <= 1 && Math.Abs(o.Coordinate.Y - f.Coordinate.Y) <= 1)));
            }
        }

        [TestMethod]
        public void MarkingCells_SecondClickUnmarksAndAddShipFollowsTheSelection()
        {
            var cell = Cell(PlayerEnum.PlayerOne, 2, 2);

            cell.PerformClick();
            // Green marks a selected cell and Aqua an unselected one.
            Assert.AreEqual(Color.Green, cell.BackColor);
            Assert.IsTrue(addShip.Enabled);

            cell.PerformClick();
            Assert.AreEqual(Color.Aqua, cell.BackColor);
            Assert.IsFalse(addShip.Enabled);
        }

        [TestMethod]
        public void AddingShip_AcceptsAStraightLineOfTheAskedSizeOnly()
        {
            // Bent, too short, and with a gap: each is refused and no field gets a ship.
            var refused = new[] { new[] { 1, 1, 2, 1, 3, 1, 3, 2 }, new[] { 1, 1, 2, 1, 3, 1 }, new[] { 1, 1, 2, 1, 3, 1, 5, 1 } };
            foreach (var cells in refused)
            {
                for (int i = 0; i < cells.Length; i += 2)
                    Cell(PlayerEnum.PlayerOne, cells[i], cells[i + 1]).PerformClick();
                addShip.PerformClick();
                // A refused ship leaves its cells marked and the button enabled, so the next loop
                // clicks them again to clear the selection before the next try.
                Assert.IsTrue(Cells(PlayerEnum.PlayerOne).All(b => FieldOf(b).Ship == null && b.Enabled));
                Assert.IsTrue(addShip.Enabled);
                for (int i = 0; i < cells.Length; i += 2)
                    Cell(PlayerEnum.PlayerOne, cells[i], cells[i + 1]).PerformClick();
            }

            PlaceFleet(fleet.Take(1));

            // The ship at X 1..4, Y 1 and its ring X 0..5, Y 0..2 are locked; the rest stays open.
            foreach (var cell in Cells(PlayerEnum.PlayerOne))
            {
                var c = FieldOf(cell).Coordinate;
                // Label cells inside that rectangle are locked as well, while labels outside it
                // stay enabled.
                Assert.AreEqual(c.X <= 5 && c.Y <= 2, !cell.Enabled);
                Assert.AreEqual(c.X >= 1 && c.X <= 4 && c.Y == 1, FieldOf(cell).Ship != null);
            }
            // The selection is used up by the added ship, so nothing is left to add.
            Assert.IsFalse(addShip.Enabled);
        }

        [TestMethod]
        public void StartingGame_AfterTheTenthShipLocksOwnBoardAndOpensTheOther()
        {
            PlaceFleet(fleet.Take(9));
            // Starting is allowed only after the tenth ship; nine are not enough.
            Assert.IsFalse(startGame.Enabled);
            PlaceFleet(fleet.Skip(9));
            Assert.IsTrue(startGame.Enabled);

            startGame.PerformClick();

            Assert.IsFalse(startGame.Enabled);
            // Once the battle starts the player can only shoot the computer's board.
            Assert.IsTrue(PlayableCells(PlayerEnum.PlayerOne).All(b => !b.Enabled));
            Assert.IsTrue(PlayableCells(PlayerEnum.PlayerTwo).All(b => b.Enabled));
        }

        [TestMethod]
        public void ComputerReply_EachPlayerShotIsAnsweredByOneShot()
        {
            PlaceFleet(fleet);
            startGame.PerformClick();

            // Shooting water until the computer has hit one of the player's ships.
            var water = PlayableCells(PlayerEnum.PlayerTwo).Where(b => FieldOf(b).Ship == null).ToList();
            // shots counts the player's shots; the loop stops once an X on the player's board
            // marks a hit on one of the player's ships.
            for (int shots = 1; !Cells(PlayerEnum.PlayerOne).Any(b => b.Text == "X" && FieldOf(b).Ship != null); shots++)
            {
                water[shots - 1].PerformClick();
                var answered = Cells(PlayerEnum.PlayerOne).Where(b => b.Text == "X").ToList();
                // Exactly one new X per player shot shows the computer answered once each time.
                Assert.AreEqual(shots, answered.Count);
                Assert.IsTrue(answered.All(b => FieldOf(b).FieldState != FieldState.Blank));
                // Red appears exactly where the computer's X landed on a ship.
                Assert.IsTrue(answered.All(b => (FieldOf(b).Ship != null) == (b.BackColor == Color.Red)));
            }

            // A cell already shot is locked, so clicking it again gives the computer no extra shot.
            var answers = Cells(PlayerEnum.PlayerOne).Count(b => b.Text == "X");
            // water[0] was the first shot, so it is already disabled and the click is ignored.
            water[0].PerformClick();
            Assert.IsFalse(water[0].Enabled);
            Assert.AreEqual(answers, Cells(PlayerEnum.PlayerOne).Count(b => b.Text == "X"));

            // The computer has answered, so the turn is the player's and a second computer shot is
            // refused.
            var gameplay = GameplayOf(form);
            Assert.AreEqual(PlayerEnum.PlayerOne, gameplay.CurrentPlayer);
            // The turn belongs to PlayerOne, so a shot passed in as PlayerTwo's throws; (10,10) is
            // simply any cell of the player's board.
            Assert.ThrowsException<ArgumentException>(() => gameplay.UpdateField(FieldOf(Cell(PlayerEnum.PlayerOne, 10, 10)), PlayerEnum.PlayerTwo));
        }

        [TestMethod]
        public void PlayerShot_SinkingAShipTurnsItsCellsBlack()
        {
            PlaceFleet(fleet);
            startGame.PerformClick();

            // Shooting all four cells sinks the ship; the computer's answers in between do not end
            // the game.
            var ship = Cells(PlayerEnum.PlayerTwo).Where(b => FieldOf(b).Ship != null && FieldOf(b).Ship.SizeOfShip == 4).ToList();
            ship.ForEach(b => b.PerformClick());

            Assert.IsTrue(ship.All(b => FieldOf(b).FieldState == FieldState.Hit && b.BackColor == Color.Black));
        }

        [TestMethod]
        public void EndOfGame_PlayerSinkingEveryShipWins()
        {
            PlaceFleet(fleet);
            startGame.PerformClick();
            // The timer is started before any shot so it is already ticking when the final shot
            // opens the box.
            var messages = CloseMessageBoxes();

            // Hitting all 20 ship cells of the computer ends the game with the player as winner.
            Cells(PlayerEnum.PlayerTwo).Where(b => FieldOf(b).Ship != null).ToList().ForEach(b => b.PerformClick());

            var gameplay = GameplayOf(form);
            Assert.AreEqual(GamePhase.ResumePhase, gameplay.GamePhase);
            // Exactly one box must have opened, carrying this text.
            CollectionAssert.AreEqual(new[] { "Congratz! PlayerOne wins" }, messages);
            Assert.IsTrue(PlayableCells(PlayerEnum.PlayerTwo).All(b => !b.Enabled));
        }

        [TestMethod]
        public void EndOfGame_ComputerSinkingEveryShipWinsAndShowsUnshotShips()
        {
            PlaceFleet(fleet);
            startGame.PerformClick();
            var messages = CloseMessageBoxes();

            // One hit on the computer's largest ship, then water until the computer has won.
            var hit = Cells(PlayerEnum.PlayerTwo).First(b => FieldOf(b).Ship != null && FieldOf(b).Ship.SizeOfShip == 4);
            hit.PerformClick();
            foreach (var water in PlayableCells(PlayerEnum.PlayerTwo).Where(b => FieldOf(b).Ship == null).ToList())
                if (water.Enabled) water.PerformClick();

            CollectionAssert.AreEqual(new[] { "Congratz! PlayerTwo wins" }, messages);
            // The hit cell keeps its red, and every other computer ship cell is revealed in blue
            // while water never turns blue.
            Assert.AreEqual(Color.Red, hit.BackColor);
            foreach (var cell in Cells(PlayerEnum.PlayerTwo).Where(b => b != hit))
                Assert.AreEqual(FieldOf(cell).Ship != null, cell.BackColor == Color.Blue);
        }
    }
}
