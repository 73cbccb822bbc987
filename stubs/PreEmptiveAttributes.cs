// Stand-in for the obfuscator's marker attribute PreEmptive.Attributes.Feature, which is not to be
// had here. It only marks code for the obfuscator and has no behaviour.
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
