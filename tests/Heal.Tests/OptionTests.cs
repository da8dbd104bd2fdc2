/*
 * Runs the options scene from the title and checks that a language or button change takes effect
 * at once, is written to Options.txt and comes back on a later start. Also checks that deleting
 * the profile takes two confirms and spares the options, that the credit pages wrap, and that an
 * altered file resets both settings. Option and Holdings are static, so tests set them directly
 * and reset them to force a reload.
 */
using System.IO;
using Xunit;

namespace Heal.Tests
{
	public class OptionTests
	{
		/// <summary>Runs to the title and opens OPTIONS (title row 3) with the OK button in force.</summary>
		static GameDriver OpenOptions(bool clearSaves = true)
		{
			var game = new GameDriver(clearSaves);
			Assert.True(game.Until(() => game.Current is TitleScene));
			// The confirm button depends on IsCircleOK as loaded from Options.txt, cleared or kept
			// by the caller.
			game.Press("Down", "Down", "Down", Option.IsCircleOK ? "Circle" : "Cross");
			Assert.IsType<OptionScene>(game.Current);
			return game;
		}

		[Fact]
		public void LanguageAndButtonsAreSavedAndReadBackAtTheNextStart()
		{
			var game = OpenOptions();
			// Cross on the language row switches to Japanese, and skill names change at once.
			game.Press("Cross");
			Assert.Equal(Language.Japanese, Option.Language);
			Assert.Equal("治癒", SkillDB.Params[Skill.SkillType.Heal].Name);

			// BUTTONS: OK swaps; the old OK, now Cancel, swaps back on this row without leaving.
			game.Press("Down", "Cross");
			Assert.True(Option.IsCircleOK);
			game.Press("Cross");
			Assert.False(Option.IsCircleOK);
			Assert.IsType<OptionScene>(game.Current);
			game.Press("Cross");
			Assert.True(Option.IsCircleOK);
			// The whole file as written; the last test shows that editing it or cutting off the
			// @Total line makes a load fall back.
			Assert.Equal("@Version\t100\n@Language\tJapanese\n@IsCircleOK\tTrue\n@Total\t109\t", GameDriver.ReadSave("Options.txt"));

			// Circle now confirms: it opens the credits on row 3 and leaves on BACK.
			game.Press("Down", "Down", "Circle");
			Assert.True(GameDriver.Field<bool>(game.Current, "showingCredit"));
			game.Press("Circle", "Down", "Circle");
			Assert.IsType<TitleScene>(game.Current);

			// Resetting the statics to the defaults means only a read of the saved file can bring
			// back Japanese and Circle; GameDriver(false) keeps that file.
			Option.Initialize();
			SkillDB.Initialize(Language.English);
			game = new GameDriver(false);
			Assert.Equal(Language.Japanese, Option.Language);
			Assert.True(Option.IsCircleOK);
			Assert.Equal("治癒", SkillDB.Params[Skill.SkillType.Heal].Name);
		}

		[Fact]
		public void DeleteProfileAfterTwoConfirmationsZeroesTheProfileAndKeepsTheOptions()
		{
			// The driver has not been made yet, so the saves are cleared here, and a profile with
			// points, an upgrade, a best score and a mode is written before the options open.
			foreach (string name in new[] { "Options.txt", "Profile.txt", "Suspended.txt" })
				File.Delete(UserFolder.GetFullPath() + name);
			Holdings.InitializeForNewGame();
			Holdings.PermanentPoint = 500;
			Holdings.Upgaraded[Permanent.Gather] = 2;
			Holdings.BestScore = 1234;
			Holdings.LastMode = 2;
			Holdings.SaveToFile();
			string profile = GameDriver.ReadSave("Profile.txt");
			Option.Language = Language.Japanese;
			Option.IsCircleOK = false;
			Option.SaveToFile();
			string options = GameDriver.ReadSave("Options.txt");

			var game = OpenOptions(false);
			Assert.Equal(500, Holdings.PermanentPoint);
			// Down twice to the delete row; two confirms step the delete mode to 2 while the
			// profile file stays as it was.
			game.Press("Down", "Down", "Cross", "Cross");
			Assert.Equal(2, GameDriver.Field<OptionMenuView>(game.Current, "optionMenuView").GetDeleteMode());
			Assert.Equal(profile, GameDriver.ReadSave("Profile.txt"));
			// The third confirm zeroes the points and writes the same text a new-game profile
			// gives; Options.txt stays byte for byte.
			game.Press("Cross");
			Assert.Equal(0, Holdings.PermanentPoint);
			Holdings.InitializeForNewGame();
			Assert.Equal(Holdings.HoldingsToString(), GameDriver.ReadSave("Profile.txt"));
			Assert.Contains("@PermanentPoint\t0\n", GameDriver.ReadSave("Profile.txt"));
			Assert.Equal(options, GameDriver.ReadSave("Options.txt"));

			game.Press("Circle");
			Assert.IsType<TitleScene>(game.Current);
		}

		[Fact]
		public void CreditPagesTurnAndWrapAndOkOrCancelClosesThem()
		{
			var game = OpenOptions();
			var scene = game.Current;
			var credit = GameDriver.Field<CreditView>(scene, "creditView");
			game.Press("Down", "Down", "Down", "Cross");
			Assert.True(GameDriver.Field<bool>(scene, "showingCredit"));
			// Left on the first page wraps to the last, index 10; Right twice then goes 10, 0, 1.
			game.Press("Left");
			Assert.Equal(10, GameDriver.Field<int>(credit, "pageIndex"));
			game.Press("Right", "Right");
			Assert.Equal(1, GameDriver.Field<int>(credit, "pageIndex"));
			// OK closes the credits and opens them again; Cancel closes them too, and the scene
			// stays the same.
			game.Press("Cross");
			Assert.False(GameDriver.Field<bool>(scene, "showingCredit"));
			game.Press("Cross");
			Assert.True(GameDriver.Field<bool>(scene, "showingCredit"));
			game.Press("Circle");
			Assert.False(GameDriver.Field<bool>(scene, "showingCredit"));
			Assert.Same(scene, game.Current);

			// Cancel on the menu (off the buttons row) returns to the title.
			game.Press("Circle");
			Assert.IsType<TitleScene>(game.Current);
		}

		[Fact]
		public void ATamperedOrBrokenOptionsFileFallsBackToTheDefaults()
		{
			Option.Language = Language.Japanese;
			Option.IsCircleOK = true;
			Option.SaveToFile();
			string saved = GameDriver.ReadSave("Options.txt");

			// Three files: the language changed to English, an unknown language, and the file cut
			// before @Total.
			foreach (string tampered in new[] {
				saved.Replace("Japanese", "English"),
				saved.Replace("Japanese", "Klingon"),
				saved.Substring(0, saved.IndexOf("@Total")) })
			{
				File.WriteAllText(Option.GetFileFullPath(), tampered);
				// Set to Japanese and Circle each time, so the English and Cross results can only
				// come from the fallback.
				Option.Language = Language.Japanese;
				Option.IsCircleOK = true;
				Option.LoadFromFile();
				Assert.Equal(Language.English, Option.Language);
				Assert.False(Option.IsCircleOK);
			}
		}
	}
}
