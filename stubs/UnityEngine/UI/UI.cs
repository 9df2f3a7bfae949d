// Stand-in for the game engine's UI: the image and text components the HUD scripts set.
namespace UnityEngine.UI;

public class Image : Behaviour
{
    public Sprite sprite;
}

public class Text : Behaviour
{
    public string text;
}
