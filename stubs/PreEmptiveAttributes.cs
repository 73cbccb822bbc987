// Stand-in for the obfuscator's marker attributes (PreEmptive.Attributes and
// PreEmptive.Dotfuscator.ObfuscationAttributes), which are not to be had here. They only mark code
// for the obfuscator and have no behaviour.
using System;

namespace PreEmptive.Attributes
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class FeatureAttribute : Attribute
	{
		public FeatureAttribute(string name)
		{
		}
	}
}

namespace PreEmptive.Dotfuscator.ObfuscationAttributes
{
	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public sealed class ObfuscationAttribute : Attribute
	{
		public string Feature { get; set; }
		public bool Exclude { get; set; }
		public bool ApplyToMembers { get; set; }
		public bool StripAfterObfuscation { get; set; }
	}
}
