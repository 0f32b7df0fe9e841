/*
 * A single board cell with its coordinate, its shot state and the ship on it, if any. Shooting
 * marks it Hit when a ship is attached and Misshit otherwise.
 */
namespace Statki.Model
{
    public class Field
    {
        public Coordinate Coordinate { get; private set; }
        public FieldState FieldState { get; private set; }
        public Ship Ship { get; private set; }

        public Field(Coordinate coordinate, FieldState fieldState = FieldState.Blank)
        {
            Coordinate = coordinate;
            FieldState = fieldState;
        }

        public void AddShip(Ship ship)
        {
            Ship = ship;
        }

        public void ShotField()
        {
            FieldState = Ship == null ? FieldState.Misshit : FieldState.Hit;
        }
    }
}
