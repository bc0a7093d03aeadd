using UnityEngine;


/// <summary>
/// Marks an object with the tutorial step it belongs to.
/// </summary>
public class UITrainTypeID : MonoBehaviour
{
    public TrainType type;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }
}
