/*
 * Hands the engine's readers small text files and checks what they build: TextStream tokens, a
 * Model's parts and bind matrices, an Arma's bone links, an Anim's interpolated keys, and
 * MusicPlayer's volume fades. xUnit makes a new instance for each test, so each test gets its own
 * temp folder, which Dispose then deletes with all its files. write puts a file there and returns
 * its full path for the loader to open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Jalvetro;
using Xunit;

namespace Heal.Tests
{
	/// <summary>
	/// The engine's file readers (the text loaders, the music player), each fed a small file
	/// written to a temp folder.
	/// </summary>
	public class LoaderTests : IDisposable
	{
		/// <summary>
		/// Made once per instance, so tests never see each other's files.
		/// </summary>
		readonly string dir = Directory.CreateTempSubdirectory("HealTests").FullName;

		public void Dispose()
		{
			// The recursive delete also removes every file that write put in the folder.
			Directory.Delete(dir, true);
		}

		string write(string name, string text)
		{
			string path = Path.Combine(dir, name);
			File.WriteAllText(path, text);
			return path;
		}

		/// <summary>
		/// Gathers tokens in order until GetNext returns null, which the loop takes as the end of
		/// the file; the using block closes the stream after.
		/// </summary>
		static List<string> readAll(string path)
		{
			List<string> tokens = new List<string>();
			using (TextStream ts = new TextStream(path))
				for (string t = ts.GetNext(); t != null; t = ts.GetNext()) tokens.Add(t);
			return tokens;
		}

		/// <summary>
		/// Two bones: Root with "-" for its parent, and Arm, a child of Root, shifted 1 on x and
		/// turned 90 degrees about z (the last r value). The missing-parent test rewrites Arm's
		/// parent in this text.
		/// </summary>
		const string arma =
			"[armadillo]\n" +
			"bone_count: 2\n" +
			"[bone]\n" +
			"\"name,parent,t(xyz),r(xyz)\"\n" +
			"Root, -, 0, 0, 0, 0, 0, 0\n" +
			"Arm, Root, 1, 0, 0, 0, 0, 90\n" +
			"[armadillo_end]\n";

		[Fact]
		public void TextStreamSplitsOnCommaSpaceAndTab()
		{
			// Comma, space and tab each end a token, so "a,b c\td" gives four tokens.
			Assert.Equal(new[] { "a", "b", "c", "d" }, readAll(write("s.txt", "a,b c\td\n")));
		}

		[Fact]
		public void TextStreamSkipsEmptyAndSemicolonLines()
		{
			// A line starting with ';' is dropped whole, commas and all, and a line of nothing but
			// separators gives no tokens.
			Assert.Equal(new[] { "a", "b" }, readAll(write("s.txt", "; a comment, with words\n\na\n;\n , \t\nb\n")));
		}

		[Fact]
		public void ModelReadsPartsAndBindMatrices()
		{
			Model m = new Model();
			m.LoadFromFile(write("m.txt",
				"[model]\n" +
				"vertex attribute: 2\n" +
				"[attribute] Pos Map\n" +
				"triangle_count: 1\n" +
				"zero_att: 0\n" +
				"[vertex] [no]\n" +
				"0 0 0 0 0 0\n" +
				"1 1 0 0 1 0\n" +
				"2 0 1 0 0 1\n" +
				"[index] count: 3\n" +
				"[index] [no]\n" +
				"0 1 2\n" +
				"[index_end]\n" +
				"BindMatCount 1\n" +
				"[bindmat] [name]\n" +
				"Arm 1 0 0 0 0 1 0 0 0 0 1 0 2 3 4 1\n" +
				"[bindmat_end]\n" +
				"part_count: 1\n" +
				"[part] [no]\n" +
				"begin: 0 count: 3 bone_count: 1 [bone] [parent] Arm Root [texture] file: Skin.png\n" +
				"[model_end]\n"));
			Assert.Equal(3, m.ModelPart[0].IndexCount);
			Assert.Equal("Arm", m.ModelPart[0].BoneName0);
			// The bare file name from the part line comes back prefixed with the data texture
			// folder.
			Assert.Equal("Application/Data/Tex/Skin.png", m.ModelPart[0].TexFullPath);
			// The row for Arm carries the translation (2,3,4) in M41..M43, so its inverse carries
			// that point back to the origin, a length of 0 to 5 places.
			Assert.Equal(0f, m.BindMatInv["Arm"].TransformPoint(new Vect3(2, 3, 4)).Length(), 5);
		}

		[Fact]
		public void ArmaLinksBonesAndTurnsByDegrees()
		{
			Arma a = new Arma();
			a.LoadFromFile(write("a.txt", arma));
			Assert.Equal("Root", a.Root);
			// Updating from the root with the identity passes the matrices down to Arm: (1,0,0) is
			// turned 90 degrees about z to (0,1,0), then moved 1 on x to (1,1,0).
			a.Bones[a.Root].UpdateMat(Mat4.Identity);
			Vect3 p = a.Bones["Arm"].Mat.TransformPoint(new Vect3(1, 0, 0));
			Assert.Equal(1f, p.X, 4);
			Assert.Equal(1f, p.Y, 4);
		}

		[Fact]
		public void ArmaWithMissingParentThrows()
		{
			Arma a = new Arma();
			// Hand is not a bone in the file, so looking up Arm's parent throws.
			Assert.Throws<KeyNotFoundException>(() => a.LoadFromFile(write("a.txt", arma.Replace("Arm, Root", "Arm, Hand"))));
		}

		[Fact]
		public void AnimInterpolatesBetweenKeys()
		{
			Anim a = new Anim(7);
			a.LoadFromFile(write("n.txt",
				"[anim:start]\n" +
				"length: 0.8 0.8\n" +
				"count: 1\n" +
				"[bone] [name]\n" +
				"BoneName Arm\n" +
				"count: 2\n" +
				"[translate] [time]\n" +
				"0.2 0 0 0\n" +
				"0.8 3 0 0\n" +
				"[rotation] count: 2\n" +
				"[time] [xyz]\n" +
				"0 0 0 0\n" +
				"0.8 0 0 90\n" +
				"[scale] count: 1\n" +
				"[time] [xyz]\n" +
				"0 1 1 1\n" +
				"[bone]\n" +
				"[anim:end]\n"));
			// The header gives 0.8 twice; the end time is 0.8.
			Assert.Equal(0.8f, a.GetTimeEnd());
			float x, y, z;
			// Translate keys are x=0 at 0.2 and x=3 at 0.8; 0.4 is a third of the way, so x = 3 *
			// 0.2 / 0.6 = 1.
			a.CalcTrans(out x, out y, out z, "Arm", 0.4f);
			Assert.Equal(1f, x, 4);
			a.CalcTrans(out x, out y, out z, "Arm", 0.1f);// before the first key: that key is held
			Assert.Equal(0f, x);
			Quate q;
			// Rotation keys go from 0 to 90 degrees about z over 0.8; at 0.4 the turn is half, 45
			// degrees, so (1,0,0) lands with X equal to Y, both positive.
			a.CalcQuat(out q, "Arm", 0.4f);
			Vect3 p = q.ToMatrix4().TransformPoint(new Vect3(1, 0, 0));
			Assert.Equal(p.X, p.Y, 4);
			Assert.True(p.Y > 0);
		}

		[Fact]
		public void MusicOfTheTrackPlayingJumpsToItsVolumeWhenTheFadeInRateIsNegative()
		{
			string path = write("m.mp3", "");
			MusicPlayer.SetPlayVolume(1f);
			MusicPlayer.Play(path, 1f, true, 0f, 0f);
			var player = (Sce.PlayStation.Core.Audio.BgmPlayer)typeof(MusicPlayer).GetField("mainPlayer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
			// Target 0 at rate 1 per second: 0.5 s takes the volume from 1 to 0.5.
			MusicPlayer.SetTargetPlayVolume(0f, 1f);
			MusicPlayer.Update(0.5f);
			Assert.Equal(0.5f, player.Volume, 4);
			// As the combat scene asks each frame for its tier's track.
			MusicPlayer.SetPlayState(-1f, path, 1f, true, 1f, -1f);
			// A fade at rate 1 would reach only 0.6 in 0.1 s; a volume of exactly 1 shows a jump.
			MusicPlayer.Update(0.1f);
			Assert.Equal(1f, player.Volume);
			// MusicPlayer is static, so it is disposed here to leave no player running for later
			// tests.
			MusicPlayer.Dispose();
		}
	}
}
