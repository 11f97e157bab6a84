/*
 * Holds an int as three random parts plus a remainder, and the getter adds the four back together;
 * with parts 300, 2000 and 7000, setting 50 stores -9250 as the fourth and reading returns 50.
 */
using System;
using UnityEngine;

public class ObscuredInt
{

	private int _a, _b, _c, _d;
	private int dummyint1;
	private int dummyint2;
	private int dummyint3;

	public ObscuredInt() {
		this.Variable = 0;
	}

	public int Variable
	{
		get
		{
			PrintWrapper.Print("variable retrieved");
			return _a + _b + _c + _d;
		}
		set
		{
			PrintWrapper.Print("variable set");
			_a = UnityEngine.Random.Range(0, 1000);
			_b = UnityEngine.Random.Range(0, 10000);
			_c = UnityEngine.Random.Range(0, 10000);
			_d = value - _a - _b - _c;
			dummyint1 = value;
			dummyint2 = value;
			dummyint3 = value;
	
		}

	}

}
