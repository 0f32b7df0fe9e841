/*
 * Game stages, advanced in order by LaunchAnotherPhase; ResumePhase is the last.
 */
namespace Statki.Model
{
    public enum GamePhase
    {
        PlanningPhase,
        ShootingPhase,
        ResumePhase
    }
}
