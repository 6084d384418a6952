/*
 * Holds a spawn area for each prop index as an IRect. PropGenerator reads it through the indexer
 * with the same index that picks the prop and its sprite.
 */
using UnityEngine;

using CALNELIA.Common;

public class PropUpdateArea {
	IRect[] _area;

	public PropUpdateArea() {
		// The constants span -8 to 8 on each axis; the inner rect trims 3 from each side, giving
		// -5 to 5.
		const int maxX = 8;
		const int maxY = 8;
		const int originPoint = 0;
		const int minX = -8;
		const int minY = -8;

		// 32 entries, indices 0 to 31, in three shapes. Indices 0 and 16 use the -8 to 8 values.
		// Indices 2, 4, 6, 8, 10, 18 and 31 collapse to the single point 0. All the rest use the
		// inner -5 to 5 square.
		_area = new IRect[] {
			new IRect(minX, maxX, minY, maxY),
			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3),
			new IRect(originPoint, originPoint, originPoint, originPoint),
			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3), 
			new IRect(originPoint, originPoint, originPoint, originPoint),
			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3), 
			new IRect(originPoint, originPoint, originPoint, originPoint),
			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3), 
			new IRect(originPoint, originPoint, originPoint, originPoint),

			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3), 
			new IRect(originPoint, originPoint, originPoint, originPoint),
			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3), 

			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3), 
			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3),
			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3),
			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3),

			new IRect(minX, maxX, minX, maxX),
			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3),
			new IRect(originPoint, originPoint, originPoint, originPoint),
			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3), 
			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3),

			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3), 
			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3), 
			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3), 
			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3), 
			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3), 
			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3), 
			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3), 
			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3), 
			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3),
			new IRect(minX + 3, maxX - 3, minY + 3, maxY - 3),
			new IRect(originPoint, originPoint, originPoint, originPoint),
		};
	}
	/// <summary>
	/// Indexing goes straight to the array, so an index outside 0 to 31 throws.
	/// </summary>
	public IRect this[int index] {
		get {return _area[index];}
	}
}
