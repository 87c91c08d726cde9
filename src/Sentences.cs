using UnityEngine;

/// <summary>
/// Marks a label with the id of its sentence in the sentences file.
/// </summary>
public class Sentences : MonoBehaviour
{
	public int idPhrase;
}
