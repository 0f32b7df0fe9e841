namespace Statki
{
    using Model;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Klasa reprezentująca planszę dla graczy i Sztucznej Inteligencji.
    /// Plansza dla graczy podzielona jest na dwie mniejsze plansze dla każdego z graczy.
    /// Plansza dla Sztucznej Inteligencji natomiast jest przedstawiona w formie dwuwymiarowej macierzy.
    /// Jako parametry przyjmuje analogicznie liczbę pól podzieloną przez 2 (np 20 pól dla gracza to 40 pol dla AI).
    /// </summary>
    public class BoardGUI
    {
        #region atrybuty

        /// <summary>
        /// Rozmiar - margines paneli od górnej krawędzi aplikacji.
        /// </summary>
        public int TopMarginOfMap { get; private set; }

        ///<summary> 
        /// Pole tekstowe Height ma postać {get; private set;} 
        /// Deklaracji atrybutu w celu uzyskania możliwości ustawienia go z poziomu klasy oraz odczytania z poziomu form.
        /// </summary>
        public int Height { get; private set; }

        ///<summary> 
        /// Pole tekstowe Width ma postać {get; private set;} 
        /// Deklaracji atrybutu w celu uzyskania możliwości ustawienia go z poziomu klasy oraz odczytania z poziomu form.
        /// </summary>
        public int Width { get; private set; }

        ///<summary> 
        /// ButtonSize ma postać {get; private set;} 
        /// Deklaracji atrybutu w celu uzyskania możliwości ustawienia go z poziomu klasy oraz odczytania z poziomu form.
        /// Służy do przechowania informacji na temat rozmiaru pojedyńczego pola planszy.
        /// </summary>
        public int ButtonSize { get; private set; }

        #endregion

        private const int leftMarginOfMap = 10;

        /// <summary>
        /// Atrybut z przechowuje informacje o stanie rozgrywki.
        /// </summary>
        private Gameplay Gameplay;

        /// <summary>
        /// Atrybut ten pełni funkcje dispatchera akcji, w zależnoscia od fazy rozgrywki stanu planszy.
        /// </summary>
        private FieldClickCheckerPlanning FieldClickCheckerPlanning;
        /// <summary>
        /// SI
        /// </summary>
        private AI AI;

        #region boards

        /// <summary>
        /// Atrybut reprezentujący planszę pierwszego z graczy. Służy do wyświetlenia graficznie planszy.
        /// </summary>
        private Button[,] boardForFirstPlayer;
        /// <summary>
        /// Atrybut reprezentujący planszę drugiego z graczy. Służy do wyświetlenia graficznie planszy.
        /// </summary>
        private Button[,] boardForSecondPlayer;

        /// <summary>
        /// Atrybut reprezentujący planszę dla SI.
        /// </summary>
        private Field[,] MatrixForAI;
        #endregion

        /// <summary>
        /// Holds the buttons of both boards, the index-0 label cells included. The AI matrix and
        /// the summary colouring read it.
        /// </summary>
        public Dictionary<Field, Button> FieldToButtonMapping { get; private set; } = new Dictionary<Field, Button>();

        public event EventHandler OnBoardFieldClicked;

        public BoardGUI(int Height, int Width, Gameplay gameplay, FieldClickCheckerPlanning fieldClickCheckerPlanning)
        {
            this.FieldClickCheckerPlanning = fieldClickCheckerPlanning;
            this.Height = Height;
            this.Width = Width;
            Gameplay = gameplay;

            // Integer division, e.g. a height of 480 gives a margin of 12.
            TopMarginOfMap = Height / 40;
            // The board's cell count is fitted into two thirds of the smaller window side. Integer
            // division truncates, e.g. 480 * 2 / (10 * 3) = 32.
            ButtonSize = Math.Min(Width, Height) * 2 / (gameplay.BoardDimension * 3);
        }

        public void CreateMaps(Control parent)
        {

            // One extra row and column at index 0 hold the letter and number labels.
            boardForFirstPlayer = new Button[Gameplay.BoardDimension + 1, Gameplay.BoardDimension + 1];
            boardForSecondPlayer = new Button[Gameplay.BoardDimension + 1, Gameplay.BoardDimension + 1];

            for (int i = 0; i <= Gameplay.BoardDimension; i++)
            {
                for (int j = 0; j <= Gameplay.BoardDimension; j++)
                {
                    // Gameplay's field arrays must be at least BoardDimension + 1 in each
                    // dimension, or this indexing throws.
                    boardForFirstPlayer[i, j] = CreateField(Gameplay.FieldsPlayer1[i, j], ButtonSize, parent, PlayerEnum.PlayerOne);
                    boardForSecondPlayer[i, j] = CreateField(Gameplay.FieldsPlayer2[i, j], ButtonSize, parent, PlayerEnum.PlayerTwo);
                    // The opponent board stays locked while ships are placed.
                    // ChangeEnablelityOfButtons opens it when the game starts.
                    boardForSecondPlayer[i, j].Enabled = false;
                }
            }
            // Labels and positions can only be set once every button exists.
            MarkBasicFields();
            PlaceFieldsProperly();
        }

        private void MarkBasicFields()
        {
            boardForFirstPlayer[0, 0].BackColor = System.Drawing.Color.Transparent;
            boardForSecondPlayer[0, 0].BackColor = System.Drawing.Color.Transparent;
            for (int i = 1; i <= Gameplay.BoardDimension; i++)
            {
                // Column headers are letters: 1 + 64 is 'A', 2 + 64 is 'B', and so on.
                boardForFirstPlayer[i, 0].Text = ((char)(i + 64)).ToString();
                boardForFirstPlayer[i, 0].BackColor = System.Drawing.Color.Gray;

                boardForSecondPlayer[i, 0].Text = ((char)(i + 64)).ToString();
                boardForSecondPlayer[i, 0].BackColor = System.Drawing.Color.Gray;
            }

            for (int i = 1; i <= Gameplay.BoardDimension; i++)
            {
                boardForFirstPlayer[0, i].Text = i.ToString();
                boardForFirstPlayer[0, i].BackColor = System.Drawing.Color.Gray;
                boardForSecondPlayer[0, i].Text = i.ToString();
                boardForSecondPlayer[0, i].BackColor = System.Drawing.Color.Gray;
            }
        }

        private void PlaceFieldsProperly()
        {
            for (int i = 0; i <= Gameplay.BoardDimension; i++)
            {
                for (int j = 0; j <= Gameplay.BoardDimension; j++)
                {
                    boardForFirstPlayer[i, j].Left = i * ButtonSize;
                    boardForFirstPlayer[i, j].Left += leftMarginOfMap;
                    boardForFirstPlayer[i, j].Top = TopMarginOfMap + j * ButtonSize;

                    // The second board starts BoardDimension cells to the right, plus a 50 px gap
                    // instead of the 10 px margin. With 32 px cells and dimension 10, the first
                    // board ends at 362 and the second begins at 370.
                    boardForSecondPlayer[i, j].Left = (i + (Gameplay.BoardDimension)) * ButtonSize;
                    boardForSecondPlayer[i, j].Left += 50;
                    boardForSecondPlayer[i, j].Top = TopMarginOfMap + j * ButtonSize;
                }
            }
        }

        private Button CreateField(Field field, int ButtonSide, Control parent, PlayerEnum gracz)
        {
            var b = new Button()
            {
                Width = ButtonSide,
                Height = ButtonSide,
                Parent = parent,
                BackColor = System.Drawing.Color.Aqua
            };

            // Label cells get no handler. The phase is read when the button is clicked, not when
            // it is created.
            if ((field.Coordinate.X != 0 && field.Coordinate.Y != 0)) b.Click += (sender, e) => Do_Action_On_Button_Click(sender, e, Gameplay.GamePhase);

            // Dictionary.Add throws if an equal Field key is already mapped, so each Field may
            // back only one button.
            FieldToButtonMapping.Add(field, b);


            // The Tag carries the field and its owner. Click handling, the AI matrix and the
            // summary read them back from it.
            b.Tag = new Tuple<Field, PlayerEnum>(field, gracz);

            return b;
        }


        private void Do_Action_On_Button_Click(Object sender, EventArgs e, GamePhase gamePhase)
        {
            switch (gamePhase)
            {
                case GamePhase.PlanningPhase:

                    // wskazanie na przycisk w którym nastąpiło zdarzenie OnMouseDown
                    var button = sender as Button;
                    // pobranie słownika 
                    Field field = (button.Tag as Tuple<Field, PlayerEnum>).Item1;

                    // jeżeli istnieje pole to w polu tym powinna znajdować się informacja
                    // czy to pole było wcześniej klinięte i zawiera "statek"

                    bool field_is_ship = FieldClickCheckerPlanning.CheckIfFieldContainShip(field);
                    // A click toggles the cell. A field already clicked and not yet part of a ship
                    // is removed again; any other field is added.
                    if (!field_is_ship)
                    {
                        FieldClickCheckerPlanning.AddFieldToList(field);
                        button.BackColor = System.Drawing.Color.Green;
                    }
                    else
                    {
                        FieldClickCheckerPlanning.RemoveFieldToList(field);
                        button.BackColor = System.Drawing.Color.Aqua;
                    }

                    // Lets the form decide whether the Add Ship button can be enabled.
                    OnBoardFieldClicked?.Invoke(this, EventArgs.Empty);


                    break;
                case GamePhase.ShootingPhase:
                    ShootingScenario(sender, e);
                    break;

                default: break;
            }
        }

        private void BlockFields(Field field)
        {
            for (int k = -1; k <= 1; k++)
            {
                for (int l = -1; l <= 1; l++)
                {

                    // zabezpieczenie przed opuszczeniem planszy
                    if (field.Coordinate.X + k > Gameplay.BoardDimension || field.Coordinate.Y + l > Gameplay.BoardDimension)
                        break;

                    // zablokowanie wszystkich pól, które wystąpiły wchodzą w zestaw [-1,0,1]
                    boardForFirstPlayer[field.Coordinate.X + k, field.Coordinate.Y + l].Enabled = false;
                }
            }
        }

        #region FazaRozstawiania
        /// <summary>
        /// Metoda zbierająca wszystkie pola które nadają się do blokowania, później wysyłane do metody odpowiedzialnej za ich zablokowanie
        /// </summary>

        public void LockFields()
        {

            foreach (var field in FieldClickCheckerPlanning.ClickedFields)
            {
                Button myButton;
                // TryGetValue leaves the button null when the field has no mapping.
                FieldToButtonMapping.TryGetValue(field, out myButton);

                // sprawdzenie czy nie był to przycisk nalewy lub górny
                if (myButton != null)
                {
                    Block_Field_With_Its_Surrounding(field);
                }
            }

            // Empties the selection so the next ship starts with no fields.
            FieldClickCheckerPlanning.ClickedFields.Clear();
        }

        /// <summary>
        /// Metoda blokująca pole oraz jego 8-sąsiedztewo. 
        /// </summary>

        private void Block_Field_With_Its_Surrounding(Field field)
        {
            // cykl który umożliwia odczytanie pola oraz jego 8-sąsiedztwa
            for (int k = -1; k <= 1; k++)
            {
                // Clickable fields start at 1, so k or l of -1 reaches at most the label cell at
                // 0. Only the upper edge needs the check.
                for (int l = -1; l <= 1; l++)
                {
                    // zabezpieczenie przed opuszczeniem planszy
                    if (field.Coordinate.X + k > Gameplay.BoardDimension || field.Coordinate.Y + l > Gameplay.BoardDimension)
                        break;

                    // zablokowanie wszystkich pól, które wystąpiły wchodzą w zestaw [-1,0,1]
                    boardForFirstPlayer[field.Coordinate.X + k, field.Coordinate.Y + l].Enabled = false;
                }
            }
        }

        /// <summary>
        /// The AI matrix is built only when shooting starts, from the player-one buttons that exist
        /// by then.
        /// </summary>
        public void StartGame()
        {
            ChangeEnablelityOfButtons();
            Create_Matrix_For_AI();
        }

        public void ChangeEnablelityOfButtons()
        {
            for (int i = 1; i <= Gameplay.BoardDimension; i++)
            {
                for (int j = 1; j <= Gameplay.BoardDimension; j++)
                {

                    // During shooting only the opponent's board can be clicked. Label cells at
                    // index 0 keep their state.
                    boardForFirstPlayer[i, j].Enabled = false;
                    boardForSecondPlayer[i, j].Enabled = true;
                }
            }
        }

        private void Create_Matrix_For_AI()
        {
            AI = new AI();
            MatrixForAI = new Field[Gameplay.BoardDimension + 1, Gameplay.BoardDimension + 1];
            for (int j = 0; j <= Gameplay.BoardDimension; j++)
            {
                // Label cells are marked Misshit so the AI, which keeps only Blank cells, never
                // picks them.
                MatrixForAI[0, j] = new Field(new Coordinate(0, j), FieldState.Misshit);
                MatrixForAI[j, 0] = new Field(new Coordinate(j, 0), FieldState.Misshit);

            }

            foreach (var temp in FieldToButtonMapping)
            {
                if ((temp.Value.Tag as Tuple<Field, PlayerEnum>).Item2 == PlayerEnum.PlayerOne
                    && temp.Key.Coordinate.X != 0 && temp.Key.Coordinate.Y != 0)
                {
                    // The AI matrix shares the Field objects of player one's board, so state
                    // Gameplay changes on those fields is what the AI sees.
                    MatrixForAI[temp.Key.Coordinate.X, temp.Key.Coordinate.Y] = temp.Key;
                }
            }
        }
        #endregion

        #region Shooting
        private void ShootingScenario(Object sender, EventArgs e)
        {

            Tuple<Field, PlayerEnum> temp = (sender as Button).Tag as Tuple<Field, PlayerEnum>;
            temp.Item1.ShotField();

            if ((temp.Item1.Ship != null))
                boardForSecondPlayer[temp.Item1.Coordinate.X, temp.Item1.Coordinate.Y].BackColor = System.Drawing.Color.Red;

            boardForSecondPlayer[temp.Item1.Coordinate.X, temp.Item1.Coordinate.Y].Text = "X";
            boardForSecondPlayer[temp.Item1.Coordinate.X, temp.Item1.Coordinate.Y].Enabled = false;

            // Once the ship reports Sunk(), every field of it turns black and overrides the red of
            // the hit.
            if (temp.Item1.Ship != null && temp.Item1.Ship.Sunk())
            {
                foreach (var fields in temp.Item1.Ship.Fields)
                {
                    boardForSecondPlayer[fields.Coordinate.X, fields.Coordinate.Y].BackColor = System.Drawing.Color.Black;
                }
            }

            // The player's shot and win check come first. The turn then passes to the computer,
            // which fires straight away, within the same click, unless the player has won.
            Gameplay.UpdateTurn(PlayerEnum.PlayerOne);
            Check_If_Player_Wins();
            if (Gameplay.GamePhase == GamePhase.ShootingPhase) AI_makes_shot();
        }




        private void AI_makes_shot()
        {
            var AIrequest = AI.GetNextShoot(MatrixForAI);

            Button myButton;
            FieldToButtonMapping.TryGetValue(MatrixForAI[AIrequest.X, AIrequest.Y], out myButton);
            if (myButton != null)
                myButton.Text = "X";

            if (MatrixForAI[AIrequest.X, AIrequest.Y].Ship != null)
            {
                if (myButton != null) myButton.BackColor = System.Drawing.Color.Red;
            }

            // The button changes above are display only. The shot is recorded through
            // Gameplay.UpdateField.
            Gameplay.UpdateField(MatrixForAI[AIrequest.X, AIrequest.Y], PlayerEnum.PlayerTwo);

            Check_If_AI_Wins();
        }

        private void Check_If_Player_Wins()
        {
            // Enumerable.All is true for an empty collection, so a player with no recorded ships
            // counts as fully sunk.
            if (Gameplay.ShipCollectionPlayer2.All(ship => ship.IsSunk))
            {
                Gameplay.LaunchAnotherPhase();
                LaunchSummaryPhase(PlayerEnum.PlayerOne);
                for (int i = 1; i <= Gameplay.BoardDimension; i++)
                    for (int j = 1; j <= Gameplay.BoardDimension; j++)
                        boardForSecondPlayer[i, j].Enabled = false;
            }
        }

        private void Check_If_AI_Wins()
        {
            if (Gameplay.ShipCollectionPlayer1.All(ship => ship.IsSunk))
            {
                Gameplay.LaunchAnotherPhase();
                LaunchSummaryPhase(PlayerEnum.PlayerTwo);
                for (int i = 1; i <= Gameplay.BoardDimension; i++)
                    for (int j = 1; j <= Gameplay.BoardDimension; j++)
                        boardForSecondPlayer[i, j].Enabled = false;
            }
        }

        #endregion

        #region SummaryPhase

        public void LaunchSummaryPhase(PlayerEnum winner)
        {
            string summary = $"Congratz! {winner} wins";
            MessageBox.Show(summary, "Game has ended", MessageBoxButtons.OK, MessageBoxIcon.Information);

            // When the computer wins, the opponent's ship cells that were never shot turn blue.
            if (winner == PlayerEnum.PlayerTwo)
            {
                foreach (var temp in FieldToButtonMapping)
                {
                    if ((temp.Key.Ship != null) && (temp.Value.Tag as Tuple<Field, PlayerEnum>).Item2 == PlayerEnum.PlayerTwo && temp.Key.FieldState == FieldState.Blank)
                    {
                        temp.Value.BackColor = System.Drawing.Color.Blue;
                    }
                }
            }
        }
        #endregion
    }
}
