// Stand-in for NGUI's UIRoot: marks the top object of a UI hierarchy. With no screen to fit, it
// has nothing to compute; the host finds the UI under it by its object.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
