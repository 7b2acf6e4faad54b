using UnityEngine;

/// <summary>
/// Shows one digit by enabling exactly one renderer from _int.
/// </summary>
public class Chislo : MonoBehaviour
{

    public MeshRenderer[] _int;

    public void Set(int digit)
    {
        foreach (MeshRenderer num in _int)
        {
            num.enabled = false;
        }
        // digit must be a valid index into _int or this throws.
        _int[digit].enabled = true;
    }

    public void Disappear()
    {
        foreach (MeshRenderer num in _int)
        {
            num.enabled = false;
        }
    }

    /// <summary>
    /// Shows digit 0 without hiding the others.
    /// </summary>
    public void Appear()
    {
        _int[0].enabled = true;
    }
}
