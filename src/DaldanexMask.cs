using UnityEngine;

/// <summary>
/// A full-screen mask that lies over the screens below it while its panel is shown.
/// </summary>
public class DaldanexMask : MonoBehaviour
{
}
