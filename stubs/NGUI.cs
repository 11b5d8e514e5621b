// Stand-in for the NGUI widgets that the scripts use (UISlider, UILabel, UIPopupList): plain components
// holding the value that the real widgets would draw. A button calls its handler through SendMessage.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public float sliderValue;
}

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIPopupList : MonoBehaviour
{
}
