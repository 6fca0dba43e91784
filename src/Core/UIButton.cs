// The project's button type; it adds nothing to Button.
public class UIButton : UnityEngine.UI.Button
{
}
