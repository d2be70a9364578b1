/*
 * Maps power-up undo onto the shared deactivate power-up message event.
 */
namespace Renrebex.ColorSwitch.States {
    public enum SystemMessageIds {
        MSG_POWER_UP_UNDO = Renrebex.MessageEvents.Game.DeactivatePowerUp
    }
}
