// Stand-in for the PlayStation Mobile SDK (the host), not the SDK itself: only the members the
// project calls, keeping plain state (no window, no pixels, no sound).
using System.IO;

namespace Sce.PlayStation.Core {
	public struct Vector2 {
		public float X, Y;
		public Vector2(float x,float y){
			X = x; Y = y;
		}
	}
	public struct Vector3 {
		public float X, Y, Z;
		public Vector3(float x,float y,float z){
			X = x; Y = y; Z = z;
		}
	}
	public struct Vector4 {
		public float X, Y, Z, W;
		public Vector4(float x,float y,float z,float w){
			X = x; Y = y; Z = z; W = w;
		}
	}
	public struct Matrix4 {
		public float M11, M12, M13, M14;
		public float M21, M22, M23, M24;
		public float M31, M32, M33, M34;
		public float M41, M42, M43, M44;
		public Matrix4(
		 float m11,float m12,float m13,float m14,
		 float m21,float m22,float m23,float m24,
		 float m31,float m32,float m33,float m34,
		 float m41,float m42,float m43,float m44){
			M11 = m11; M12 = m12; M13 = m13; M14 = m14;
			M21 = m21; M22 = m22; M23 = m23; M24 = m24;
			M31 = m31; M32 = m32; M33 = m33; M34 = m34;
			M41 = m41; M42 = m42; M43 = m43; M44 = m44;
		}
	}

	/// <summary>
	/// Files given by path are read first, as on the device; a missing file throws
	/// FileNotFoundException.
	/// </summary>
	internal static class HostFile {
		public static byte[] Read(string path){
			if(!File.Exists(path)) throw new FileNotFoundException("File not found.",path);
			return File.ReadAllBytes(path);
		}
	}
}
