/*
 * Ship orientation: Horizontal advances X and Vertical advances Y during placement.
 */
namespace Statki.Model
{
    public enum Direction
    {
        Horizontal,
        Vertical
    }
}
