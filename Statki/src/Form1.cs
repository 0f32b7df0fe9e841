/*
 * Main window that wires the game together. Gameplay and a FieldClickCheckerPlanning are created
 * first, then BoardGUI, which shares both of them and builds its buttons inside the panel. Clicks
 * on the board decide whether Add Ship is enabled. A successful add locks that ship's cells, and
 * once all ships are placed Start Game becomes available. Pressing it switches the phase and hands
 * the board over to shooting.
 */
using Statki.Model;
using System;
using System.Windows.Forms;

namespace Statki
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Object holds information about game.
        /// </summary>
        private Gameplay gameplay;
        private FieldClickCheckerPlanning fieldClickCheckerPlanning;
        private BoardGUI board;

        public Form1()
        {
            InitializeComponent();
            // Both buttons start disabled and are enabled only by board clicks and completed
            // placements.
            addShipButton.Enabled = false;
            changePhaseButton.Enabled = false;
            gameplay = new Gameplay();
            fieldClickCheckerPlanning = new FieldClickCheckerPlanning(gameplay);
            // The board is sized from the form's size at construction time, so later resizing does
            // not rearrange the buttons.
            board = new BoardGUI(this.Height, this.Width, gameplay, fieldClickCheckerPlanning);
            board.CreateMaps(panelPlanszy);

            board.OnBoardFieldClicked += Enable_Add_Ship_Button;
        }

        private void AddShipButton_Click(object sender, EventArgs e)
        {
            if (fieldClickCheckerPlanning.AddCurrentShip())
            {
                // Disables the placed cells and their surroundings on the player-one board, then
                // clears the clicked list so the next ship starts empty.
                board.LockFields();
                addShipButton.Enabled = false;
                if (gameplay.AllShipsAreAdded) changePhaseButton.Enabled = true;
            }
        }

        private void Enable_Add_Ship_Button(object sender, EventArgs e)
        {
            if (fieldClickCheckerPlanning.ClickedFields.Count > 0 && gameplay.AllShipsAreAdded == false)
                addShipButton.Enabled = true;
            else addShipButton.Enabled = false;
        }

        private void ChangePhaseButton_Click(object sender, EventArgs e)
        {
            // The phase must change first, because each board click reads Gameplay.GamePhase to
            // choose between planning and shooting behaviour.
            gameplay.LaunchAnotherPhase();
            board.StartGame();
            UpdateUI();
        }

        private void UpdateUI()
        {
            switch (gameplay.GamePhase)
            {
                case GamePhase.PlanningPhase:

                    break;

                case GamePhase.ShootingPhase:
                    addShipButton.Enabled = false;
                    changePhaseButton.Enabled = false;
                    break;

                case GamePhase.ResumePhase:
                    {

                    }
                    break;
            }
        }


    }
}
