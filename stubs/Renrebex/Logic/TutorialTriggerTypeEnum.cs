// Stands in for the maker framework's tutorial state machine triggers
// (Renrebex.Logic.TutorialSM.Enum).
namespace Renrebex.Logic.TutorialSM.Enum
{
	public enum TutorialTriggerTypeEnum
	{
		OnLevelClicked,
		OnPlayPress,
		OnBoosterPress,
		OnPowerupClicked,
		OnPowerbarClicked,
		OnLevelComplete,
		OnLevelRestart,
		OnContinuePress,
		OnAngelaBackgroundClicked
	}
}
