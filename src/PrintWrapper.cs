/*
 * Offers a print call whose body is empty, so every call does nothing.
 */
using UnityEngine;

public static class PrintWrapper {
	public static void Print (string printText) {
	}
}
