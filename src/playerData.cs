using System;

/// <summary>
/// The save record data_utility writes to DataFile.dat as JSON: car flags, cash, level flags and settings.
/// </summary>
[Serializable]
public class playerData {
		public int rC_U, yC_U, gC_U, bC_U, goC_U;
		public int t_C;
		public int l1, l2, l3, l4, l5, l6, l7, l8, l9, l10, l11, l12;
		public int sou, mus, qs;
}
