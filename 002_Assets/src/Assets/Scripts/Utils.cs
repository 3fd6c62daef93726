/*
 * Text checks for player names, phone numbers and e-mail addresses, plus a merge of the bounds of
 * every renderer under a transform. The name and phone checks trim outer spaces first and return
 * the first rule that fails.
 */
using UnityEngine;

public enum NameValidationResult
{
	Ok,
	TooShort,
	TooLong,
	IllegalCharacters
}

public static class Utils
{
	//names go into the result lists "Name:time:faults;...", so ':' and ';' are not allowed
	public static NameValidationResult CheckNameLegality (string name)
	{
		string trimmed = name.Trim ();
		if (trimmed.Length < 3)
			return NameValidationResult.TooShort;
		if (trimmed.Length > 15)
			return NameValidationResult.TooLong;
		foreach (char c in trimmed) {
			if (!char.IsLetterOrDigit (c) && c != ' ' && c != '-' && c != '_' && c != '.')
				return NameValidationResult.IllegalCharacters;
		}
		return NameValidationResult.Ok;
	}

	public static NameValidationResult CheckPhoneLegality (string phone)
	{
		string number = phone.Trim ();
		if (number.StartsWith ("+"))
			number = number.Substring (1);
		// Counts only digits, so spaces may group them. Any other character fails before the count
		// is checked, and 7 to 15 digits pass.
		int digits = 0;
		foreach (char c in number) {
			if (char.IsDigit (c))
				digits++;
			else if (c != ' ')
				return NameValidationResult.IllegalCharacters;
		}
		if (digits < 7)
			return NameValidationResult.TooShort;
		if (digits > 15)
			return NameValidationResult.TooLong;
		return NameValidationResult.Ok;
	}

	public static bool IsEmail (string text)
	{
		string[] parts = text.Split ('@');
		if (parts.Length != 2 || parts [0] == string.Empty || text.Contains (" "))
			return false;
		int dot = parts [1].LastIndexOf ('.');
		return dot > 0 && dot < parts [1].Length - 1;
	}

	public static Bounds GetCombinedRendererBounds (Transform root)
	{
		Renderer[] renderers = root.GetComponentsInChildren<Renderer> ();
		if (renderers.Length == 0)
			return new Bounds (root.position, Vector3.zero);
		// Starting from the first renderer's bounds, rather than a zero box, keeps the world
		// origin out of the result. With no renderers, a zero-size box at the root's position is
		// returned.
		Bounds bounds = renderers [0].bounds;
		foreach (Renderer r in renderers)
			bounds.Encapsulate (r.bounds);
		return bounds;
	}
}
