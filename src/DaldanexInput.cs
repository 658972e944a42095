using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Input widget: the InputField whose text the screens read and set.
/// </summary>
public class DaldanexInput : MonoBehaviour
{
    public InputField m_input;
}
