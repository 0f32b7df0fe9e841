/*
 * Shot state of a cell: untouched, missed, or hit on a ship.
 */
namespace Statki.Model
{
    public enum FieldState
    {
        Blank,
        Misshit,
        Hit
    }
}
