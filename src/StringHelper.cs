/*
 * Returns a random permutation of the input's characters by repeatedly removing a random character
 * and appending it; e.g. "abc" may become "cab".
 */
using UnityEngine;

public static class StringHelper
{
  public static string ShuffleCharacters(this string input)
    {
        string result = string.Empty;

        while (input.Length > 0)
        {
            int index = Random.Range(0, input.Length);

            result += input.Substring(index, 1);

            input = input.Remove(index, 1);
        }

        return result;
    }
}
