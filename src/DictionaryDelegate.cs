/*
 * Declares a callback type that hands over a dictionary of string values.
 */
using System.Collections.Generic;

public delegate void DictionaryDelegate(Dictionary<string, string> values);
