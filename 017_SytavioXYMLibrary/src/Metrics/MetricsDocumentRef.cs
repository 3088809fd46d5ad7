/*
 * Empty serializable type, used as the element type of MetricsDocument's reference array.
 */
using System;

namespace Sytavio.XYMLibrary.Metrics
{
	[Serializable]
	public class MetricsDocumentRef
	{
	}
}
