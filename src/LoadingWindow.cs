using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading window: loads the scene whose build index it was opened with.
/// </summary>
public class LoadingWindow : MonoBehaviour
{
    void OnEnable()
    {
        SceneManager.LoadScene(GetComponent<UIWindowNew>().mParam.GetInt());
    }
}
