/*
 * Builds strings through one shared StringBuilder so callers can assemble text in steps with
 * clear, add and get.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;
using System.Text;
using UnityEngine;
using Random = UnityEngine.Random;

public class Str : MonoBehaviour {
	/// <summary>
	/// Created on first use with room for 1024 characters; every caller shares it, so one clear,
	/// add and get sequence must end before another begins.
	/// </summary>
	static StringBuilder _stringBuilder;
	public static StringBuilder stringBuilder {
		get{
			if(_stringBuilder == null){
				_stringBuilder = new StringBuilder(1024);
			}

			return _stringBuilder;
		}
	}

	// Use this for initialization
	void Start () {
	
	}

	public static void clear(){
		// Setting Length to zero empties the text but keeps the buffer allocated.
		stringBuilder.Length = 0;
	}

	public static void add(params string[] _strings){
		for(int i=0;i<_strings.Length;i++){
			stringBuilder.Append(_strings[i]);
		}
	}

	public static string get(){
		return stringBuilder.ToString ();
	}

	public static string getAdd(params string[] _strings){
		add(_strings);

		return get();
	}

	/// <summary>
	/// Starts from an empty builder and returns only the given strings joined.
	/// </summary>
	public static string New(params string[] _strings){
		clear();
		add (_strings);

		return get();
	}
}
