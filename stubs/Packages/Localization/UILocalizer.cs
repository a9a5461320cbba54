// Stand-in for the localization package: the base class of components that show localized text.
using UnityEngine;

namespace AutoLocalization
{
    public class UILocalizer : MonoBehaviour
    {
    }
}
