/*
 * Short-lived 3D effects, plus a shaking camera and a target-icon helper. Each effect looks up its
 * mesh in ModelStock by path and sets position, scale and color in its constructor. On every
 * Update it reshapes or fades itself from the ratio LifeTime / maxLifeTime, counts LifeTime down,
 * and sets RemoveMe once LifeTime reaches zero. GroundWave feeds new RingImpulse effects into the
 * world through worldRef.AddVFX as it travels. RessurectGlare and GrowthBall hand VFXP0P1 a random
 * point near the given position plus the position itself. MainCamera adds a decaying random shake
 * to its projection offset.
 */
using Jalvetro;
using Sce.PlayStation.Core;

namespace Heal {
	public class Halo : VFX {
		/// <summary>
		/// The mesh is only looked up here, so this path must match a key already present in
		/// ModelStock.Models.
		/// </summary>
		public static string ModelFilePath = "Application/Data/Mesh/VFX/Halo.txt";
		
		private float maxLifeTime = 0.58f;
		private float rotateSpeedRad = 3.14f;
		private float rotateDirection = 1.0f;
		private float rotateYRad = 0.0f;
		
		public Halo(In3D newParent, World newWorldRef, float newX, float newY, float newZ, float newRotDirection)
						: base(newParent, newWorldRef, false) {
			
			this.ModelRef = ModelStock.Models[Halo.ModelFilePath];
			this.LifeTime = this.maxLifeTime;
			
			this.Scale.X = 9.0f;
			this.Scale.Y = 9.0f;
			this.Scale.Z = 9.0f;
			
			this.Color.R = 1.0f;
			this.Color.G = 1.0f;
			this.Color.B = 1.0f;
			
			this.Trans.X = newX;
			this.Trans.Y = newY;
			this.Trans.Z = newZ;

			this.rotateDirection = newRotDirection;
			// The start angle is about half a turn in the spin direction, so direction -1 starts
			// near -3.14 radians.
			this.rotateYRad = 3.14f * newRotDirection;
		}
		
		public override void Update(float dT) {
			
			this.rotateYRad += this.rotateDirection * this.rotateSpeedRad * dT;
			// The Z spin is applied on top of the billboard quaternion each frame, turning 3.14
			// radians per second in rotateDirection.
			this.SetQuat(this.worldRef.GetBillboardQuat() * Quate.RotationZ(this.rotateYRad));
			
			// Alpha holds at 0.5 until LifeTime falls below about 31% of maxLifeTime (0.5 / 1.6),
			// roughly the last 0.18 s, then fades to zero. It is computed before the decrement
			// below.
			this.Color.W = System.Math.Min(0.5f, 1.6f * (this.LifeTime / this.maxLifeTime));
			
			this.LifeTime -= dT;
			if (this.LifeTime <= 0.0f) { this.RemoveMe = true; }
		}
	}
	
	public class GroundWave : VFX {
		public static string ModelFilePath = "Application/Data/Mesh/VFX/GroundWave.txt";
		
		private const float maxLifeTime = 0.6f;
		
		/// <summary>
		/// Direction of travel, also used to orient the mesh and each ring it spawns.
		/// </summary>
		private float azimuth;
		
		/// <summary>
		/// Countdown to the next RingImpulse; starting at 0 makes the first Update spawn one at
		/// once.
		/// </summary>
		private float effectTime = 0.0f;
		
		public GroundWave(In3D newParent, World newWorldRef, float newX, float newY, float newZ, float newAzimuth)
				: base(newParent, newWorldRef, true) {
			
			this.ModelRef = ModelStock.Models[GroundWave.ModelFilePath];
			this.LifeTime = GroundWave.maxLifeTime;
			
			this.Scale.X = 8.0f;
			this.Scale.Y = 8.0f;
			this.Scale.Z = 8.0f;
			
			this.Trans.X = newX;
			this.Trans.Y = newY;
			this.Trans.Z = newZ;
			
			this.Color.R = 1.2f;
			this.Color.G = 0.7f;
			this.Color.B = 0.7f;
			this.Color.A = 0.5f;
			
			this.azimuth = newAzimuth;
			this.SetRotateZYX(0.0f, Azimuth.ToYAngleRad(newAzimuth), 0.0f);
		}
		
		public override void Update(float dT) {
			
			this.effectTime -= dT;
			// Adding 0.06 instead of resetting keeps the spacing steady when a frame overshoots.
			// Over the 0.6 s life this spawns about ten rings, each placed 2 units ahead of the
			// wave along its azimuth.
			if (this.effectTime <= 0.0f) {
				float x = this.Trans.X + 2.0f * Azimuth.ToX(this.azimuth);
				float z = this.Trans.Z + 2.0f * Azimuth.ToZ(this.azimuth);
				VFX vfx = new RingImpulse(this.worldRef.GetRootRef(), this.worldRef, x, this.Trans.Y, z, this.azimuth);
				this.worldRef.AddVFX(vfx);
				this.effectTime += 0.06f;
			}
			
			// The wave moves 20 units per second, about 12 units over its life.
			this.Trans.X += Azimuth.ToX(this.azimuth) * 20.0f * dT;
			this.Trans.Z += Azimuth.ToZ(this.azimuth) * 20.0f * dT;
			
			// Alpha stays at 1 for the first half of the life, then falls linearly to 0.
			this.Color.W = System.Math.Min(1.0f, 2.0f * (this.LifeTime / GroundWave.maxLifeTime));
			
			this.LifeTime -= dT;
			if (this.LifeTime <= 0.0f) { this.RemoveMe = true; }
		}
	}
	
	public class RingImpulse : VFX {
		public static string ModelFilePath = "Application/Data/Mesh/VFX/RingImpulse.txt";
		
		private const float maxLifeTime = 0.5f;
		
		public RingImpulse(In3D newParent, World newWorldRef, float newX, float newY, float newZ, float azimuth)
				: base(newParent, newWorldRef, true) {
			
			this.ModelRef = ModelStock.Models[RingImpulse.ModelFilePath];
			this.LifeTime = RingImpulse.maxLifeTime;
			
			this.Scale.X = 5.0f;
			this.Scale.Y = 5.0f;
			this.Scale.Z = 5.0f;
			
			this.Trans.X = newX;
			this.Trans.Y = newY;
			this.Trans.Z = newZ;
			
			this.SetRotateZYX(0.0f, Azimuth.ToYAngleRad(azimuth), 0.0f);
		}
		
		public override void Update(float dT) {
			
			this.LifeTime -= dT;
			
			// Only X and Y grow, 15 per second, taking the ring from 5 to 12.5 over 0.5 s while Z
			// stays 5. Alpha falls linearly from 0.5 to 0.
			this.Scale.X += 15.0f * dT;
			this.Scale.Y += 15.0f * dT;
			this.Color.W = 0.5f * (this.LifeTime / RingImpulse.maxLifeTime);
			
			if (this.LifeTime <= 0.0f) { this.RemoveMe = true; }
		}
	}
	
	public class ManaWall : VFX {
		public static string ModelFilePath = "Application/Data/Mesh/VFX/ManaWall.txt";
		
		float maxLifeTime = 0.5f;
		
		public ManaWall(In3D newParent, World newWorldRef, float newX, float newY, float newZ, bool built)
					: base(newParent, newWorldRef, true) {
			
			this.ModelRef = ModelStock.Models[ManaWall.ModelFilePath];
			this.LifeTime = this.maxLifeTime;
			
			float diffY;
			// An unbuilt wall starts 2 units lower and rises into place.
			if (built) {
				diffY = 0.0f;
			} else {
				diffY = -2.0f;
			}
			
			this.Trans.X = newX;
			this.Trans.Y = newY + diffY;
			this.Trans.Z = newZ;
			
			this.Color.X = 0.7f;
			this.Color.Y = 0.9f;
			this.Color.Z = 1.0f;
			this.Color.W = 1.0f;
			
			this.Scale.X = 3.0f;
			this.Scale.Y = 3.0f;
			this.Scale.Z = 3.0f;
			
			this.SetRotateZYX(0.0f, 0.0f, 0.0f);
		}
		
		public override void Update(float dT) {
			
			// Y rises 2 units per second and is clamped at 0 itself, not at newY. LifeTime only
			// counts down once Y reaches 0, so an unbuilt wall spends 1 s rising at full alpha and
			// then 0.5 s fading.
			this.Trans.Y = System.Math.Min(0.0f, this.Trans.Y + 2.0f * dT);
			if (this.Trans.Y >= 0.0f) { this.LifeTime -= dT; }
			
			this.Color.W = 1.0f * (this.LifeTime / this.maxLifeTime);
			
			if (this.LifeTime <= 0.0f) { this.RemoveMe = true; }
		}
	}
	
	public class ShellGlare : VFX {
		public static string ModelFilePath = "Application/Data/Mesh/VFX/ShellGlare.txt";
		
		float maxLifeTime = 0.6f;
		
		public ShellGlare(In3D newParent, World newWorldRef, float newX, float newY, float newZ)
					: base(newParent, newWorldRef, false) {
			
			this.ModelRef = ModelStock.Models[ShellGlare.ModelFilePath];
			this.LifeTime = this.maxLifeTime;
			
			this.Trans.X = newX;
			this.Trans.Y = newY;
			this.Trans.Z = newZ;
			
			this.Scale.X = 0.01f;
			this.Scale.Y = 0.01f;
			this.Scale.Z = 0.01f;
			
			this.Color.X = 1.0f;
			this.Color.Y = 0.9f;
			this.Color.Z = 0.6f;
			this.Color.W = 0.8f;
			
			// Random tilt of up to 20 degrees either way on the first and last rotation arguments.
			this.SetRotateZYXDeg(Random.GetFloat(-20.0f, 20.0f), 0.0f, Random.GetFloat(-20.0f, 20.0f));
		}
		
		public override void Update(float dT) {
			
			this.LifeTime -= dT;
			
			// Scale grows linearly from the 0.01 floor to 6 over the life. The floor keeps it
			// above zero right after spawn.
			this.Scale.X = System.Math.Max(0.01f, 6.0f * (1.0f - this.LifeTime / this.maxLifeTime));
			this.Scale.Y = System.Math.Max(0.01f, 6.0f * (1.0f - this.LifeTime / this.maxLifeTime));
			this.Scale.Z = System.Math.Max(0.01f, 6.0f * (1.0f - this.LifeTime / this.maxLifeTime));
			
			// Alpha holds at 0.8 for the first half of the life (0.8 / 1.6 = 0.5), then fades.
			this.Color.W = System.Math.Min(0.8f, 1.6f * (this.LifeTime / this.maxLifeTime));
			
			if (this.LifeTime <= 0.0f) { this.RemoveMe = true; }
		}
	}
	
	public class RessurectGlare : VFXP0P1 {
		public static string ModelFilePath = "Application/Data/Mesh/VFX/CrossGlare.txt";
		
		private const float maxLifeTime = 1.0f;
		
		private readonly float rotateDirection = 1.0f;
		
		/// <summary>
		/// VFXP0P1 receives a random point within 2 units per axis of the given position, then the
		/// position itself.
		/// </summary>
		public RessurectGlare(In3D newParent, World newWorldRef, float newX, float newY, float newZ)
						: base(newParent,
						newWorldRef,
						newX + Random.GetFloat(-2.0f, 2.0f),
						newY + Random.GetFloat(-2.0f, 2.0f),
						newZ + Random.GetFloat(-2.0f, 2.0f),
						newX,
						newY,
						newZ,
						false) {
			
			this.ModelRef = ModelStock.Models[RessurectGlare.ModelFilePath];
			this.LifeTime = RessurectGlare.maxLifeTime;
			
			this.rotateDirection = 1.0f;
			// The spin direction is picked at random through Random.GetBool.
			if (Random.GetBool(0.5f)) { this.rotateDirection = -1.0f; }
			
			this.Trans.X = newX;
			this.Trans.Y = newY;
			this.Trans.Z = newZ;
			
			this.Color.R = 1.0f;
			this.Color.G = 0.9f;
			this.Color.B = 0.6f;
			this.Color.A = 1.0f;
		}
		
		public override void Update(float dT) {
			
			this.LifeTime -= dT;
			this.Color.W = 0.9f * (this.LifeTime / RessurectGlare.maxLifeTime);
			// Progress runs from near 0 at spawn to 1 at death and is handed to
			// updateTransSlowToFast. Alpha meanwhile falls linearly from 0.9.
			this.updateTransSlowToFast(1.0f - this.LifeTime / RessurectGlare.maxLifeTime);
			
			// The Z angle is 10 * LifeTime radians, going from 10 to 0 over the 1 s life: a steady
			// 10 radians per second on top of the billboard.
			this.SetQuat(this.worldRef.GetBillboardQuat() * Quate.RotationZ(this.rotateDirection * 10.0f * this.LifeTime));
			
			if (this.LifeTime <= 0.0f) { this.RemoveMe = true; }
		}
	}
	
	public class RisingThread : VFX {
		public static string ModelFilePath = "Application/Data/Mesh/VFX/LightBall.txt";
		
		private float maxLifeTime = 0.6f;
		
		public RisingThread(In3D newParent, World newWorldRef, float newX, float newY, float newZ, float newR, float newG, float newB)
						: base(newParent, newWorldRef, true) {
			
			this.ModelRef = ModelStock.Models[RisingThread.ModelFilePath];
			this.LifeTime = this.maxLifeTime;
			
			// A thin sliver, 0.05 wide and 2 tall, that rises 1 unit per second and fades
			// linearly.
			this.Scale.X = 0.05f;
			this.Scale.Y = 2.0f;
			this.Scale.Z = 0.05f;
			
			this.Color.R = newR;
			this.Color.G = newG;
			this.Color.B = newB;
			this.Color.A = 1.0f;
			
			this.Trans.X = newX;
			this.Trans.Y = newY;
			this.Trans.Z = newZ;
		}
		
		public override void Update(float dT) {
			
			this.LifeTime -= dT;
			this.Trans.Y += 1.0f * dT;
			this.Color.W = 1.0f * (this.LifeTime / this.maxLifeTime);
			
			this.SetQuat(this.worldRef.GetBillboardYQuat());
			
			if (this.LifeTime <= 0.0f) { this.RemoveMe = true; }
		}
	}
	
	public class HorizontalShell : VFX {
		public static string ModelFilePath = "Application/Data/Mesh/VFX/LightShell.txt";
		
		private float maxLifeTime = 1.0f;
		
		public HorizontalShell(In3D newParent, World newWorldRef, float newX, float newY, float newZ)
					: base(newParent, newWorldRef, true) {
			
			this.ModelRef = ModelStock.Models[HorizontalShell.ModelFilePath];
			this.LifeTime = this.maxLifeTime;
			
			this.Trans.X = newX;
			this.Trans.Y = newY;
			this.Trans.Z = newZ;
			
			this.Scale.X = 0.01f;
			this.Scale.Y = 0.01f;
			this.Scale.Z = 0.01f;
			
			this.Color.X = 0.5f;
			this.Color.Y = 0.9f;
			this.Color.Z = 1.0f;
			this.Color.W = 1.0f;
			
			// Rotated π/2 about X once here; Update never changes the orientation.
			this.SetQuat(Quate.RotationX((float)System.Math.PI * 0.5f));
		}
		
		public override void Update(float dT) {
			
			this.LifeTime -= dT;
			
			this.Scale.X = System.Math.Max(0.01f, 6.0f * (1.0f - this.LifeTime / this.maxLifeTime));
			this.Scale.Y = System.Math.Max(0.01f, 6.0f * (1.0f - this.LifeTime / this.maxLifeTime));
			this.Scale.Z = System.Math.Max(0.01f, 6.0f * (1.0f - this.LifeTime / this.maxLifeTime));
			
			// Alpha holds at 1 until LifeTime drops to 62.5% of the max (1 / 1.6), then fades,
			// while scale grows from 0.01 to 6.
			this.Color.W = System.Math.Min(1.0f, 1.6f * (this.LifeTime / this.maxLifeTime));
			
			if (this.LifeTime <= 0.0f) { this.RemoveMe = true; }
		}
	}
	
	public class SpreadVThread : VFX {
		public static string ModelFilePath = "Application/Data/Mesh/VFX/LightBall.txt";
		
		private float maxLifeTime = 1.2f;
		
		private float velX;
		private float velY;
		private float velZ;
		
		public SpreadVThread(In3D newParent, World newWorldRef, float newX, float newY, float newZ, float newVX, float newVY, float newVZ, float newR, float newG, float newB)
						: base(newParent, newWorldRef, true) {
			
			this.ModelRef = ModelStock.Models[SpreadVThread.ModelFilePath];
			this.LifeTime = this.maxLifeTime;
			
			this.Scale.X = 0.2f;
			this.Scale.Y = 1.0f;
			this.Scale.Z = 0.2f;
			
			this.Color.R = newR;
			this.Color.G = newG;
			this.Color.B = newB;
			this.Color.A = 0.7f;
			
			this.Trans.X = newX;
			this.Trans.Y = newY;
			this.Trans.Z = newZ;

			this.velX = newVX;
			this.velY = newVY;
			this.velZ = newVZ;
		}
		
		public override void Update(float dT) {
			
			// Moves at the constant velocity given to the constructor; nothing slows it.
			this.Trans.X += this.velX * dT;
			this.Trans.Y += this.velY * dT;
			this.Trans.Z += this.velZ * dT;
			
			this.LifeTime -= dT;
			// Over its 1.2 s life the streak thins from 0.2 to 0 across X and Z and stretches from
			// 1 to 3 along Y.
			this.Scale.X = 0.2f * (this.LifeTime / this.maxLifeTime);
			this.Scale.Y = 1.0f + 2.0f * (1.0f - this.LifeTime / this.maxLifeTime);
			this.Scale.Z = 0.2f * (this.LifeTime / this.maxLifeTime);
			
			this.SetQuat(this.worldRef.GetBillboardYQuat());
			
			if (this.LifeTime <= 0.0f) { this.RemoveMe = true; }
		}
	}
	
	public class MainCamera : Camera {
		private float camShakeTime = 0.0f;
		
		private float camShakeX = 0.0f;
		private float camShakeY = 0.0f;
		
		/// <summary>
		/// Perspective camera whose aspect argument is 960 / 544, the same size passed as the last
		/// two arguments.
		/// </summary>
		public MainCamera() : base(Camera.CameraType.Perspective, 960.0f / 544.0f, 40.0f, -1.0f, 1.0f, -1.0f, 1.0f, 0.01f, 100.0f, 960.0f, 544.0f) {
		}
		
		/// <summary>
		/// The projection offset, centre plus shake, is reapplied on every call, even when there is
		/// no shake.
		/// </summary>
		public void UpdateOffset(float centerX, float centerY, float dT) {
			// Shake runs only while either offset is nonzero. Every 0.05 s it picks a new random
			// direction and shrinks the length by 0.04 * dT, using the current frame's dT.
			if (this.camShakeX != 0.0f || this.camShakeY != 0.0f) {
				this.camShakeTime -= dT;
				if (this.camShakeTime <= 0.0f) {
					
					float length = (float)System.Math.Sqrt(this.camShakeX * this.camShakeX + this.camShakeY * this.camShakeY);
					
					// Once the length falls under 0.01 both offsets are zeroed, which ends the
					// shake.
					if (length < 0.01) {
						this.camShakeX = 0.0f;
						this.camShakeY = 0.0f;
					} else {
						float newLength = System.Math.Max(0.0f, length - 0.04f * dT);
						float newAngleDeg = Random.GetFloat(-180.0f, 180.0f);
						this.camShakeX = newLength * AngleDeg.Cos(newAngleDeg);
						this.camShakeY = newLength * AngleDeg.Sin(newAngleDeg);
					}
				
					// Adding 0.05 instead of resetting keeps the step spacing; at most one step
					// runs per call.
					this.camShakeTime += 0.05f;
				}
			}
			this.SetPorijectOffset(centerX + this.camShakeX, centerY + this.camShakeY, 0.0f);
		}
		
		/// <summary>
		/// Sets both axes to src, so the starting length is src * √2. For example, 0.1 gives about
		/// 0.141, which then decays.
		/// </summary>
		public void SetShake(float src) {
			this.camShakeX = src;
			this.camShakeY = src;
		}
	}
		
	public class ShieldIllusion : VFX {
		public static string ModelFilePath = "Application/Data/Mesh/VFX/ShieldIllusion.txt";
		
		private float maxLifeTime = 1.2f;
		
		public ShieldIllusion(In3D newParent, World newWorldRef, float newX, float newY, float newZ)
						: base(newParent, newWorldRef, false) {
			
			this.ModelRef = ModelStock.Models[ShieldIllusion.ModelFilePath];
			this.LifeTime = this.maxLifeTime;
			
			this.Trans.X = newX;
			this.Trans.Y = newY;
			this.Trans.Z = newZ;
			
			this.Scale.X = 1.0f;
			this.Scale.Y = 1.0f;
			this.Scale.Z = 1.0f;
			
			this.Color.X = 0.6f;
			this.Color.Y = 1.0f;
			this.Color.Z = 0.6f;
			this.Color.W = 1.0f;
			
			this.SetRotateZYXDeg(0.0f, 180.0f, 0.0f);
		}
		
		public override void Update(float dT) {
			
			this.LifeTime -= dT;
			
			// Scale reaches its 1.6 cap at the middle of the 1.2 s life and holds there. Alpha
			// holds at 0.6 until the last quarter (0.3 s), then fades.
			this.Scale.X = System.Math.Min(1.6f, 3.2f * (1.0f - this.LifeTime / this.maxLifeTime));
			this.Scale.Y = System.Math.Min(1.6f, 3.2f * (1.0f - this.LifeTime / this.maxLifeTime));
			this.Scale.Z = System.Math.Min(1.6f, 3.2f * (1.0f - this.LifeTime / this.maxLifeTime));
			
			this.Color.W = System.Math.Min(0.6f, 2.4f * (this.LifeTime / this.maxLifeTime));
			
			if (this.LifeTime <= 0.0f) { this.RemoveMe = true; }
		}
	}
	
	public class GrowthBall : VFXP0P1 {
		public static string ModelFilePath = "Application/Data/Mesh/VFX/LightBall.txt";
		
		private float maxLifeTime = 1.2f;
		
		public GrowthBall(In3D newParent, World newWorldRef, float newX, float newY, float newZ)
						: base(newParent,
						newWorldRef,
						newX + Random.GetFloat(-1.5f, 1.5f),
						newY + Random.GetFloat(-1.5f, 1.5f),
						newZ + Random.GetFloat(-1.5f, 1.5f),
						newX,
						newY,
						newZ,
						false) {
						
			this.ModelRef = ModelStock.Models[GrowthBall.ModelFilePath];
			this.LifeTime = this.maxLifeTime;
			
			this.Scale.X = 0.2f;
			this.Scale.Y = 0.2f;
			this.Scale.Z = 0.2f;
			
			this.Color.R = 0.6f;
			this.Color.G = 1.0f;
			this.Color.B = 0.6f;
			this.Color.A = 0.0f;
		}
		
		public override void Update(float dT) {
			
			this.LifeTime -= dT;
			this.Trans.Y += 1.0f * dT;
			// Alpha is a triangle over the life: 0 at spawn, 1 at the midpoint (0.6 s), 0 at the
			// end.
			this.Color.W = 1.0f - 2.0f * System.Math.Abs(0.5f - this.LifeTime / this.maxLifeTime);
			
			this.updateTransSlowToFast(1.0f - this.LifeTime / this.maxLifeTime);
			
			this.SetQuat(this.worldRef.GetBillboardQuat());
			
			if (this.LifeTime <= 0.0f) { this.RemoveMe = true; }
		}
	}
	
	public class SwordIllusion : VFX {
		public static string ModelFilePath = "Application/Data/Mesh/VFX/SwordIllusion.txt";
		
		private float maxLifeTime = 1.2f;
		
		public SwordIllusion(In3D newParent, World newWorldRef, float newX, float newY, float newZ)
						: base(newParent, newWorldRef, false) {
			
			this.ModelRef = ModelStock.Models[SwordIllusion.ModelFilePath];
			this.LifeTime = this.maxLifeTime;
			
			this.Trans.X = newX;
			this.Trans.Y = newY;
			this.Trans.Z = newZ;
			
			this.Scale.X = 1.0f;
			this.Scale.Y = 1.0f;
			this.Scale.Z = 1.0f;
			
			this.Color.X = 0.6f;
			this.Color.Y = 1.0f;
			this.Color.Z = 0.6f;
			this.Color.W = 1.0f;
			
			this.SetRotateZYXDeg(0.0f, 180.0f, 0.0f);
		}
		
		public override void Update(float dT) {
			
			this.LifeTime -= dT;
			
			// Same scale and alpha curves as ShieldIllusion.
			this.Scale.X = System.Math.Min(1.6f, 3.2f * (1.0f - this.LifeTime / this.maxLifeTime));
			this.Scale.Y = System.Math.Min(1.6f, 3.2f * (1.0f - this.LifeTime / this.maxLifeTime));
			this.Scale.Z = System.Math.Min(1.6f, 3.2f * (1.0f - this.LifeTime / this.maxLifeTime));
			
			this.Color.W = System.Math.Min(0.6f, 2.4f * (this.LifeTime / this.maxLifeTime));
			
			if (this.LifeTime <= 0.0f) { this.RemoveMe = true; }
		}
	}
	
	public class StairsIllusion : VFX {
		public static string ModelFilePath = "Application/Data/Mesh/VFX/StairsIllusion.txt";
		
		private float maxLifeTime = 1.2f;
		
		public StairsIllusion(In3D newParent, World newWorldRef, float newX, float newY, float newZ)
						: base(newParent, newWorldRef, false) {
			
			this.ModelRef = ModelStock.Models[StairsIllusion.ModelFilePath];
			this.LifeTime = this.maxLifeTime;
			
			this.Trans.X = newX;
			this.Trans.Y = newY;
			this.Trans.Z = newZ;
			
			this.Scale.X = 1.0f;
			this.Scale.Y = 1.0f;
			this.Scale.Z = 1.0f;
			
			this.Color.X = 0.6f;
			this.Color.Y = 1.0f;
			this.Color.Z = 0.6f;
			this.Color.W = 1.0f;
			
			this.SetRotateZYXDeg(0.0f, 180.0f, 0.0f);
		}
		
		public override void Update(float dT) {
			
			this.LifeTime -= dT;
			
			// Same scale and alpha curves as ShieldIllusion.
			this.Scale.X = System.Math.Min(1.6f, 3.2f * (1.0f - this.LifeTime / this.maxLifeTime));
			this.Scale.Y = System.Math.Min(1.6f, 3.2f * (1.0f - this.LifeTime / this.maxLifeTime));
			this.Scale.Z = System.Math.Min(1.6f, 3.2f * (1.0f - this.LifeTime / this.maxLifeTime));
			
			this.Color.W = System.Math.Min(0.6f, 2.4f * (this.LifeTime / this.maxLifeTime));
			
			if (this.LifeTime <= 0.0f) { this.RemoveMe = true; }
		}
	}
	
	public static class TargetLimbView {
		/// <summary>
		/// Draws a frame sprite, then the icon chosen by GetSpriteUV at the same place. GetSpriteUV
		/// overwrites u, v, uw and vh for the icon, while w and h stay 40.
		/// </summary>
		public static void UpdateSprite(Spriter spriterRef, float posX, float posY, AttackTarget target, TankLimb limb) {
			float u;
			float v;
			float uw;
			float vh;
			float w;
			float h;
			
			u = 500.0f;
			v = 594.0f;
			uw = 88.0f;
			vh = 106.0f;
			w = 44.0f;
			h = 53.0f;
			spriterRef.AddRect(posX - w * 0.5f, posY - w * 0.5f, 0.5f, w, h, u, v, uw, vh, 1.0f, 1.0f, 1.0f, 1.0f);
			
			u = 500.0f;
			v = 594.0f;
			uw = 40.0f;
			vh = 40.0f;
			w = 40.0f;
			h = 40.0f;
			TargetLimbView.GetSpriteUV(out u, out v, out uw, out vh, target, limb);
			spriterRef.AddRect(posX - w * 0.5f, posY - w * 0.5f, 0.5f, w, h, u, v, uw, vh, 1.0f, 1.0f, 1.0f, 1.0f);			
		}
		
		/// <summary>
		/// Starts from a default source rectangle. Specific picks a per-limb position and keeps the
		/// 40 x 40 size, while All and None switch to larger rectangles. A limb not listed under
		/// Specific, or any other target, keeps the default.
		/// </summary>
		public static void GetSpriteUV(out float u, out float v, out float uw, out float vh, AttackTarget target, TankLimb limb) {
			u = 500.0f;
			v = 594.0f;
			uw = 40.0f;
			vh = 40.0f;
			if (target == AttackTarget.Specific) {
				if (limb == TankLimb.Head) { u = 405.0f; }
				if (limb == TankLimb.Head) { v = 600.0f; }
				if (limb == TankLimb.Torso) { u = 405.0f; }
				if (limb == TankLimb.Torso) { v = 630.0f; }
				if (limb == TankLimb.ArmL) { u = 440.0f; }
				if (limb == TankLimb.ArmL) { v = 620.0f; }
				if (limb == TankLimb.ArmR) { u = 370.0f; }
				if (limb == TankLimb.ArmR) { v = 620.0f; }
				if (limb == TankLimb.Legs) { u = 405.0f; }
				if (limb == TankLimb.Legs) { v = 662.0f; }
			}
			if (target == AttackTarget.All) {
				u = 380.0f;
				v = 600.0f;
				uw = 90.0f;
				vh = 90.0f;
			}
			if (target == AttackTarget.None) {
				u = 374.0f;
				v = 716.0f;
				uw = 80.0f;
				vh = 80.0f;
			}
		}
	}
	
	public class RisingDust : VFX {
		public static string ModelFilePath = "Application/Data/Mesh/VFX/Smoke.txt";
		
		private float maxLifeTime = 1.2f;
		
		public RisingDust(In3D newParent, World newWorldRef, float newX, float newY, float newZ)
						: base(newParent, newWorldRef, false) {
			
			this.ModelRef = ModelStock.Models[RisingDust.ModelFilePath];
			this.LifeTime = this.maxLifeTime;
			
			this.Color.R = 1.0f;
			this.Color.G = 0.9f;
			this.Color.B = 0.7f;
			this.Color.A = 0.8f;
			
			this.Trans.X = newX;
			this.Trans.Y = newY;
			this.Trans.Z = newZ;
			
			this.Scale.X = 0.8f;
			this.Scale.Y = 0.8f;
			this.Scale.Z = 0.8f;
			
			this.DrawAdd = false;
		}
		
		public override void Update(float dT) {
			
			this.LifeTime -= dT;
			
			// Alpha holds at 0.5 until LifeTime is under about 42% of the max (0.5 / 1.2), then
			// fades.
			this.Color.W = System.Math.Min(0.5f, 1.2f * (this.LifeTime / this.maxLifeTime));
			
			// The first Update replaces the constructor's 0.8 with 1.2 * (dT / 1.2) = dT. Scale
			// then grows and reaches the 0.8 cap once two thirds of the life have passed.
			this.Scale.X = System.Math.Min(0.8f, 1.2f * (1.0f - this.LifeTime / this.maxLifeTime));
			this.Scale.Y = System.Math.Min(0.8f, 1.2f * (1.0f - this.LifeTime / this.maxLifeTime));
			this.Scale.Z = System.Math.Min(0.8f, 1.2f * (1.0f - this.LifeTime / this.maxLifeTime));
			// Rises 0.6 units per second, oriented each frame by worldRef.GetBillboardQuat().
			this.Trans.Y += 0.6f * dT;
			
			this.SetQuat(this.worldRef.GetBillboardQuat());
			
			if (this.LifeTime <= 0.0f) { this.RemoveMe = true; }
		}
	}
}
