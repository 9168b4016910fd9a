/*
 * Saves a two-brick layout to a temporary XML file, then checks that loading it by path, from a
 * TextAsset of the file's text, and from the raw text returns the same bricks in the same order.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BrickCollectionTests
{
	// a layout saved to XML loads back the same from the file, a TextAsset and the text
	[Fact]
	public void SavedLayoutLoadsBackTheSame()
	{
		BrickCollection collection = new BrickCollection();
		collection.Bricks.Add(new Brick { Type = "dj", Length = 1, PositionX = 0.5f, PositionY = 2, RotateZ = 0 });
		// Negative, fractional positions and a 90 rotation make sure signs, fractions and angles
		// survive the round trip.
		collection.Bricks.Add(new Brick { Type = "twin", Length = 3, PositionX = -1.25f, PositionY = -3.5f, RotateZ = 90 });
		string path = Path.GetTempFileName();
		collection.Save(path);
		string text = File.ReadAllText(path);
		foreach (BrickCollection loaded in new[] { BrickCollection.Load(path), BrickCollection.LoadFromTextAsset(new TextAsset(text)), BrickCollection.LoadFromText(text) })
			Assert.Equal(collection.ToArray().Select(b => b.Type + b.Length + b.PositionX + b.PositionY + b.RotateZ),
				loaded.ToArray().Select(b => b.Type + b.Length + b.PositionX + b.PositionY + b.RotateZ));
		File.Delete(path);
	}
}
