/*
 * Holds a two-player game's state: one field grid per player, each player's ships, whose turn it
 * is, the phase and the ship size to place next. The constructor builds both grids and then fills
 * player two's with randomly placed ships, so that fleet exists before planning starts. During
 * planning, NextShipToAdd steps through ShipSizes until AllShipsAreAdded is set. Shots go through
 * UpdateField, which checks the turn and then passes it on. GamePhase starts at PlanningPhase
 * because that is the enum's default value.
 */
using System;
using System.Collections.Generic;

namespace Statki.Model
{
    public class Gameplay
    {
        public int BoardDimension { get { return 10; } }
        public int ShipCurrentlyAdded { get; private set; }
        public bool AllShipsAreAdded { get; private set; }
        public Field[,] FieldsPlayer1 { get; private set; }
        public Field[,] FieldsPlayer2 { get; private set; }
        public GamePhase GamePhase { get; private set; }
        public PlayerEnum CurrentPlayer { get; private set; }
        public List<Ship> ShipCollectionPlayer1 { get; private set; }
        public List<Ship> ShipCollectionPlayer2 { get; private set; }
        /// <summary>
        /// Fleet in placement order: one ship of four fields, two of three, three of two and four
        /// of one, 20 fields in total.
        /// </summary>
        public readonly int[] ShipSizes = { 4, 3, 3, 2, 2, 2, 1, 1, 1, 1 };
        private int actualShipIndex;
        private AddRandomShip addRandomShip;
        public Gameplay()
        {
            CurrentPlayer = PlayerEnum.PlayerOne;
            AllShipsAreAdded = false;
            actualShipIndex = 0;
            ShipCurrentlyAdded = ShipSizes[actualShipIndex];

            ShipCollectionPlayer1 = new List<Ship>();
            ShipCollectionPlayer2 = new List<Ship>();

            // Each grid is BoardDimension + 1 wide, giving indices 0..10; random AI placement
            // keeps ships within 1..10.
            FieldsPlayer1 = new Field[BoardDimension + 1, BoardDimension + 1];
            FieldsPlayer2 = new Field[BoardDimension + 1, BoardDimension + 1];

            for (int i = 0; i <= BoardDimension; i++)
            {
                for (int j = 0; j <= BoardDimension; j++)
                {
                    FieldsPlayer1[i, j] = new Field(new Coordinate(i, j));
                    FieldsPlayer2[i, j] = new Field(new Coordinate(i, j));
                }
            }
            // AddRandomShip copies the grid's fields when it is created, so it must be built after
            // both loops have filled FieldsPlayer2.
            addRandomShip = new AddRandomShip(FieldsPlayer2);
            ShipsForAI();
        }

        // Adding Ships for AI Player
        private void ShipsForAI()
        {
            List<Field> shipFields;
            // Each Ship is built before the next RandCoordinates call because its constructor
            // attaches it to the fields, and that is how later placements find the area they must
            // avoid.
            for (int i = 0; i < ShipSizes.Length; i++)
            {
                // The Ship constructor copies the fields into its own list, so clearing shipFields
                // afterwards leaves the ship intact.
                shipFields = addRandomShip.RandCoordinates(ShipSizes[i]);
                var ship = new Ship(shipFields);
                ShipCollectionPlayer2.Add(ship);
                shipFields.Clear();
            }
        }

        //Ship State after targeted
        public void UpdateField(Field field, PlayerEnum playerEnum)
        {
            // A shot must come from the player whose turn it is; any other player is rejected.
            if (CurrentPlayer != playerEnum)
                throw new ArgumentException(@"Nie ten gracz ", nameof(playerEnum));

            field.ShotField();
            // The turn changes only after the shot is applied; a rejected shot leaves both the
            // field and the turn unchanged.
            UpdateTurn(playerEnum);
        }

        //Who's turn Player One or Player Two
        public void UpdateTurn(PlayerEnum playerEnum)
        {
            // Passes the turn to the other player.
            CurrentPlayer = playerEnum == PlayerEnum.PlayerOne ? PlayerEnum.PlayerTwo : PlayerEnum.PlayerOne;
        }

        public void NextShipToAdd()
        {
            // Starting at index 0 (size 4), nine calls reach index 9 (size 1); the tenth call only
            // sets AllShipsAreAdded, and the index stays on the last entry.
            if (actualShipIndex < ShipSizes.Length - 1)
            {
                actualShipIndex++;
                ShipCurrentlyAdded = ShipSizes[actualShipIndex];
            }
            else
            {
                AllShipsAreAdded = true;
            }
        }

        public void LaunchAnotherPhase()
        {
            // Phases only move forward, from Planning to Shooting to Resume; a call made in
            // ResumePhase changes nothing.
            switch (GamePhase)
            {
                case GamePhase.PlanningPhase:
                    GamePhase = GamePhase.ShootingPhase;
                    break;
                case GamePhase.ShootingPhase:
                    GamePhase = GamePhase.ResumePhase;
                    break;
                case GamePhase.ResumePhase:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Player two's random ships are already in ShipCollectionPlayer2, so ships added here for
        /// player two come after them.
        /// </summary>
        public void AddShipToCollection(Ship ship, PlayerEnum playerEnum)
        {
            switch (playerEnum)
            {
                case PlayerEnum.PlayerOne:
                    ShipCollectionPlayer1.Add(ship);
                    break;
                case PlayerEnum.PlayerTwo:
                    ShipCollectionPlayer2.Add(ship);
                    break;
                default:
                    break;
            }
        }
    }
}
