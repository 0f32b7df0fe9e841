using Statki.Model;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Statki
{
    /// <summary>
    /// Klasa służy do przechowania oraz zarządzaniem polami, które zostały kliknięte w fazie rozstawiania statków.
    /// Jeżeli fazą jest planowanie, każde pole jest dodawane do kolekcji, a gdy zostanie kliknięty ponownie, usunięte.
    /// Idea ta umożliwia na sprawdzenie, czy dany statek jest postawiony prawidłowo, czyli czy fieldy (pola) są umieszczone sąsiedztwo.
    /// 
    /// Działanie klasy:
    ///  - Dodaj dane pole                          =>    AddFieldToList(...)
    ///  - Usuń podane pole                         =>    RemoveFieldToList(...)
    ///  - Sprawdź czy dodałeś dany statek          =>    AddCurrentShip()
    ///  - Sprawdź czy klikniete pole posiada statek    =>    CheckIfFieldContainShip(Field field)
    /// </summary>

    public class FieldClickCheckerPlanning
    {
        #region attributes

        /// <summary>
        /// Bieżąco klikane pola w fazie ustawienia statków. 
        /// Powinno zostać wyczyszczona, gdy dany statek zostanie dodany.
        /// </summary>
        public List<Field> ClickedFields { get; private set; }

        private Gameplay Gameplay;


        #endregion

        /// <summary>
        /// Metoda sprawdza czy kliknięte pole zostało już zaznaczone.
        /// </summary>
        /// <param name="field">Pole, które ma być sprawdzone.</param>
        /// <returns>
        /// True, jeżeli pole jest na liście klikniętych pól i nie należy jeszcze do żadnego statku.
        /// </returns>
        public bool CheckIfFieldContainShip(Field field)
        {
            // Lookup goes through Field.Equals, not reference identity.
            Field f = ClickedFields.Find(x => x.Equals(field));
            if (f != null)
                return f.Ship != null ? false : true;
            else return false;
        }


        /// <summary>
        /// Dodaje pole do listy klikniętych pól.
        /// </summary>
        public void AddFieldToList(Field field)
        {
            ClickedFields.Add(field);
        }

        /// <summary>
        /// Usuwa pole z listy
        /// </summary>
        public void RemoveFieldToList(Field field)
        {
            ClickedFields.Remove(field);
        }


        /// <summary>
        /// Inicjacja nowej listy kliknietych pol i dostep do info o rozgrywce.
        /// </summary>
        public FieldClickCheckerPlanning(Gameplay gameplay)
        {
            ClickedFields = new List<Field>();
            Gameplay = gameplay;
        }


        /// <summary>
        /// Sprawdza czy dany statek jest:
        /// * POZIOMY (trzeba pilnować czy statek atrybut ze współrzęnych "Y" nie powoduje opuszczenia lub wejście na siebie pól)
        /// * PIONOWY (trzeba pilnować czy statek atrybut ze współrzęnych "X" nie powoduje opuszczenia lub wejście na siebie pól)
        /// </summary>
        private bool checkShipIsProper()
        {
            // Direction comes from the spread of X. Vertical therefore already means every X is
            // equal, and only Y needs checking below.
            Direction dir = AI.CalculateDirection(ClickedFields);
            int y_min = ClickedFields.Select(f => f.Coordinate.Y).Min();
            int x_min = ClickedFields.Select(f => f.Coordinate.X).Min();

            if (dir == Direction.Horizontal)
            {
                // A horizontal ship must stay on one row with no gaps, e.g. X 3, 4, 5 gives 5 - 3
                // + 1 = 3 fields.
                if (ClickedFields.Select(f => f.Coordinate.Y).Max() == y_min
                    && ClickedFields.Select(f => f.Coordinate.X).Max() - x_min + 1 == ClickedFields.Count)
                    return true;
            }
            else
            {
                // The Y span must equal the field count, e.g. Y 2..4 for three fields.
                if (ClickedFields.Select(f => f.Coordinate.Y).Max() - y_min + 1 == ClickedFields.Count)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Tworzy nowy statek i dodaje do listy graczy statkow. Uaktualnia kolejność dodawanego statku.
        /// </summary>
        public bool AddCurrentShip()
        {
            // Nie dodaje statku gdy: lista pól nie zawiera żadnego pola lub wymagana ilość elementów listy jest różna od ilości kliknietych pól
            if (ClickedFields.Count == Gameplay.ShipCurrentlyAdded)
                if (ClickedFields.Any())
                {
                    // The else binds to the inner if, so an empty selection throws only when the
                    // required size is zero. Any other count mismatch just returns false.
                    if (checkShipIsProper())
                    {
                        Ship addedShip = new Ship(ClickedFields);
                        Gameplay.AddShipToCollection(addedShip, PlayerEnum.PlayerOne);
                        // The ship is stored before the next required size is advanced.
                        Gameplay.NextShipToAdd();
                        return true;
                    }
                }
                else throw new ArgumentException("Próba dodania zero masztowca");

            return false;
        }
    }
}
