using UnityEngine;

/// <summary>
/// Road themes. Each theme holds scenery with ScrollAttach.
/// </summary>
public class ThemeManager : MonoBehaviour
{
    public GameObject[] themes;

    /// <summary>
    /// Hides every theme, then shows one at random. The chosen one is switched on afresh, so its
    /// scenery registers with ScrollSystem again.
    /// </summary>
    public void SetRandomTheme()
    {
        for (int i = 0; i < themes.Length; i++)
            themes[i].SetActive(false);

        themes[Random.Range(0, themes.Length)].SetActive(true);
    }
}
