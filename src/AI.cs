using UnityEngine;

/// <summary>
/// Base class of the traffic cars (CarAI).
/// </summary>
public class AI : MonoBehaviour
{
}
