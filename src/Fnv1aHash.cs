/// <summary>
/// Hashes a string by XORing each UTF-16 char in, then multiplying; null hashes to zero.
/// </summary>
sealed class Fnv1aHash
{
	internal static uint ComputeHash(string text)
	{
		if(text != null) {
			var hash = 2166136261u;
			int i = 0;
			while(i < text.Length) {
			hash = (text[i] ^ hash) * 16777619u;
			i++;}
			return hash;
		}
		return default(uint);
	}
}
