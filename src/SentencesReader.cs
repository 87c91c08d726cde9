/*
 * Awake fills the id-to-sentence table once and publishes itself as the static instance;
 * Translation then answers by id, giving an empty string for an id the file lacks.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the game's sentences from Resources/Sentences.txt, one "id=sentence" a line.
/// </summary>
public class SentencesReader : MonoBehaviour
{
	public static SentencesReader instance;

	Dictionary<int, string> sentences;

	void Awake ()
	{
		instance = this;

		sentences = new Dictionary<int, string>();
		foreach (string line in Resources.Load<TextAsset>("Sentences").text.Split('\n'))
		{
			// Splitting at the first '=' only keeps any later '=' inside the sentence. A line
			// without '=' is skipped, a repeated id keeps its last sentence, and an id that is not
			// a number makes int.Parse throw.
			string[] parts = line.Split('=', 2);
			if (parts.Length == 2)
				sentences[int.Parse(parts[0])] = parts[1].Trim();
		}
	}

	public string Translation (int id)
	{
		string sentence;
		return sentences.TryGetValue(id, out sentence) ? sentence : string.Empty;
	}
}
