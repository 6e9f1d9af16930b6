/*
 * Maps any object key to a list of values, so one key can hold many values.
 */
using System.Collections.Generic;

public class MultiMap<V>
{
	private Dictionary<object, List<V>> _dictionary = new Dictionary<object, List<V>>();

	public IEnumerable<object> Keys
	{
		get { return _dictionary.Keys; }
	}

	public IEnumerable< List<V> > Values
	{
		get
		{
			return _dictionary.Values;
		}
	}

	/// <summary>
	/// Reading an absent key creates and stores an empty list, so that key then appears in Keys and
	/// ContainsKey. Use ContainsKey to test for a key without adding it.
	/// </summary>
	public List<V> this[object key]
	{
		get
		{
			List<V> values;
			if (!_dictionary.TryGetValue(key, out values))
			{
				values = new List<V>();
				_dictionary[key] = values;
			}
		
			return values;
		}
	}
	
	public void Add(object key, V value)
	{
		List<V> values;
		if ( _dictionary.TryGetValue( key, out values ) )
		{
			values.Add( value );
		}
		else
		{
			values = new List<V>();
			values.Add(value);
			_dictionary[key] = values;			
		}
	}

    public bool ContainsKey(object key)
    {
        return _dictionary.ContainsKey( key );
    }
}
