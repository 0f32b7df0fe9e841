namespace Statki.Model
{
    /// <summary>
    /// Integer values 0 and 1 are relied on by UpdateTurn's cast.
    /// </summary>
    public enum PlayerEnum
    {
        PlayerOne,
        PlayerTwo
    }
}
