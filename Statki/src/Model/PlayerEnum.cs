/*
 * Names the two players; Gameplay uses it to enforce turns and choose ship collections.
 */
namespace Statki.Model
{
    public enum PlayerEnum
    {
        PlayerOne,
        PlayerTwo
    }
}
