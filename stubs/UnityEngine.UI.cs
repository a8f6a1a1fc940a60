// Stand-in for Unity's UI package (UnityEngine.UI): only a Text's text, printed when it changes.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        string value = "";

        public string text
        {
            get => value;
            set
            {
                if (value != this.value) Engine.Log(gameObject, "Text \"" + value + "\"");
                this.value = value;
            }
        }
    }
}
