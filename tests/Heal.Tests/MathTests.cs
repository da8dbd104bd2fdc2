/*
 * Checks Mat4, Vect3, Quate and Camera against cases worked by hand. Matrices are tested by what
 * they do to points, and quaternions by the matrices they turn into, so two routes to the same
 * turn are compared on a moved point. Near compares floats to 4 decimal places.
 */
using Jalvetro;
using Xunit;

namespace Heal.Tests
{
	/// <summary>
	/// The math value types: column vectors, a * b applies b first, translation in M41..M43,
	/// angles in radians.
	/// </summary>
	public class MathTests
	{
		/// <summary>
		/// Component by component to 4 places, since sums of sines and cosines are not exact.
		/// </summary>
		static void Near(Vect3 expected, Vect3 actual)
		{
			Assert.Equal(expected.X, actual.X, 4);
			Assert.Equal(expected.Y, actual.Y, 4);
			Assert.Equal(expected.Z, actual.Z, 4);
		}

		static void Near(Quate expected, Quate actual)
		{
			Assert.Equal(expected.X, actual.X, 4);
			Assert.Equal(expected.Y, actual.Y, 4);
			Assert.Equal(expected.Z, actual.Z, 4);
			Assert.Equal(expected.W, actual.W, 4);
		}

		[Fact]
		public void MatrixTimesInverseIsIdentity()
		{
			Mat4 m = Mat4.Perspective(1.0f, 1.5f, 0.1f, 100.0f)
				* Mat4.LookAt(new Vect3(4, 4, 4), new Vect3(0, 0.5f, 0), new Vect3(0, 1, 0))
				* Mat4.Translation(1, -2, 3) * Mat4.RotationZyx(0.3f, -0.7f, 1.1f) * Mat4.Scale(2, 0.5f, 3);
			// A product of projection, view, translation, rotation and scale times its inverse
			// must give the identity.
			Mat4 p = m * m.Inverse();
			float[] got = { p.M11, p.M12, p.M13, p.M14, p.M21, p.M22, p.M23, p.M24, p.M31, p.M32, p.M33, p.M34, p.M41, p.M42, p.M43, p.M44 };
			// In the flattened row order, indexes 0, 5, 10 and 15 are the diagonal, the only ones
			// i % 5 == 0 picks out.
			for (int i = 0; i < 16; i++)
				Assert.Equal(i % 5 == 0 ? 1f : 0f, got[i], 4);
		}

		[Fact]
		public void TransformPointMovesByTranslationAndTransformVectorDoesNot()
		{
			Mat4 m = Mat4.Translation(1, 2, 3);
			// The point moves by (1,2,3) to (1.5,2,2); the same values taken as a vector stay put.
			Near(new Vect3(1.5f, 2, 2), m.TransformPoint(new Vect3(0.5f, 0, -1)));
			Near(new Vect3(0.5f, 0, -1), m.TransformVector(new Vect3(0.5f, 0, -1)));
		}

		[Fact]
		public void ProductAppliesRightFactorFirst()
		{
			// Scale first gives (2,0,0), then translation (3,0,0); the other order would give
			// (4,0,0).
			Near(new Vect3(3, 0, 0), (Mat4.Translation(1, 0, 0) * Mat4.Scale(2, 2, 2)).TransformPoint(new Vect3(1, 0, 0)));
		}

		[Fact]
		public void RotationZyxTurnsAboutXFirst()
		{
			float h = (float)System.Math.PI / 2;
			// About x first, (0,1,0) goes to (0,0,1), which a turn about z leaves alone; about z
			// first it would end at (-1,0,0).
			Near(new Vect3(0, 0, 1), Mat4.RotationZyx(h, 0, h).TransformPoint(new Vect3(0, 1, 0)));
		}

		[Fact]
		public void QuaternionTurnsAsMatrixRotationZyx()
		{
			Vect3 p = new Vect3(0.2f, -1, 0.7f);
			Near(Mat4.RotationZyx(0.3f, -0.7f, 1.1f).TransformPoint(p), Quate.RotationZyx(0.3f, -0.7f, 1.1f).ToMatrix4().TransformPoint(p));
		}

		[Fact]
		public void QuaternionFromMatrixTurnsAsTheMatrix()
		{
			// Compared on a point rather than on components, since q and -q stand for the same
			// turn.
			Mat4 m = Mat4.RotationZyx(2.5f, 0.4f, -2.9f);
			Vect3 p = new Vect3(0.2f, -1, 0.7f);
			Near(m.TransformPoint(p), Quate.FromMatrix4(m).ToMatrix4().TransformPoint(p));
		}

		[Fact]
		public void LerpReachesItsEnds()
		{
			Quate a = Quate.RotationX(0.4f);
			Quate b = Quate.RotationZyx(0.3f, -0.7f, 1.1f);
			Near(a, Quate.Lerp(a, b, 0));
			Near(b, Quate.Lerp(a, b, 1));
		}

		[Fact]
		public void PerspectiveMapsNearAndFarToMinusOneAndOne()
		{
			Mat4 m = Mat4.Perspective(1.0f, 1.5f, 0.5f, 20.0f);
			// With near 0.5 and far 20, points at z = -0.5 and z = -20 land on depths -1 and 1
			// whatever their x and y.
			Assert.Equal(-1f, m.TransformProjection(new Vect3(0.1f, 0.1f, -0.5f)).Z, 4);
			Assert.Equal(1f, m.TransformProjection(new Vect3(1, 1, -20)).Z, 4);
		}

		[Fact]
		public void CameraProjectionOffsetShiftsTheImageAtOnce()
		{
			// A 960 by 544 screen; the origin straight ahead of the camera lands in the middle, x
			// = 480.
			Camera c = Camera.CreatePerspectiveCamera(960f / 544f, 60, 0.1f, 100, 960, 544);
			c.SetPosLookAtUp(0, 0, 5, 0, 0, 0, 0, 1, 0);
			float x, y;
			c.TransWorldPosToScreen(out x, out y, 0, 0, 0);
			Assert.Equal(480f, x, 3);
			// 0.5 of the -1..1 width is 240 of 960 pixels: 480 + 240 = 720.
			c.SetPorijectOffset(0.5f, 0, 0);// a quarter of the screen to the right
			c.TransWorldPosToScreen(out x, out y, 0, 0, 0);
			Assert.Equal(720f, x, 3);
		}

		[Fact]
		public void LookAtPutsTargetOnMinusZ()
		{
			Vect3 v = Mat4.LookAt(new Vect3(4, 4, 4), new Vect3(0, 0.5f, 0), new Vect3(0, 1, 0)).TransformPoint(new Vect3(0, 0.5f, 0));
			// The target is at a distance |(4,3.5,4)| = sqrt(44.25), about 6.65, from the eye, and
			// lands on the -z axis at that depth.
			Near(new Vect3(0, 0, -new Vect3(4, 3.5f, 4).Length()), v);
		}
	}
}
