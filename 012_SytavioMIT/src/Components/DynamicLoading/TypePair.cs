/*
 * Plain mutable holder for two Type references, algo_type and sett_type, with no behaviour.
 */
using System;

namespace Sytavio.MIT.Components.DynamicLoading
{
  public class TypePair
  {
    public Type algo_type;
    public Type sett_type;
  }
}
