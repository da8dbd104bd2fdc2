/*
 * Holds the data for one action slot: either an item by index, or a skill with an optional
 * night-time alternative.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;
using Sce.PlayStation.Core.Imaging;
using Sce.PlayStation.Core.Input;
using Jalvetro;

namespace Heal{
	public class ActionButton {
		
		public bool IsItem;
		public int ItemIndex;
		
		public Skill.SkillType Skill;
		public Skill.SkillType SkillAtNight;
		
		public bool ChangeAtNight = false;
	}
}
