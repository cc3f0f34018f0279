/// <summary>
/// The one gamepad controller, made on first use.
/// </summary>
public class GPInputController
{
    static GPInputController instance;
    GPInputGamePad soloGamePad = new GPInputXboxGamePad(1);

    public static GPInputController getInstance() {
        if (instance == null) {
            instance = new GPInputController();
        }
        return instance;
    }

    public GPInputGamePad getSoloGamePad() {
        return soloGamePad;
    }
}
