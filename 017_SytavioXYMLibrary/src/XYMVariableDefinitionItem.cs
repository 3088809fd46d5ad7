using System;
using System.Xml.Serialization;

namespace Sytavio.XYMLibrary
{
	/// <summary>
	/// An item of <see cref="XYMVariableDefinition"/> class. This class represents both fundamental type as well as user type sources. The presense of all aggregation classes are optional.
	/// </summary>
	[Serializable]
	public abstract class XYMVariableDefinitionItem : XYMBaseTypeEntity
	{
	}
}
