using System.Collections.Generic;

/// <summary>
/// A component that uses resources its object doesn't reference directly; it adds them to the
/// list so a copy of the object can keep them alive.
/// </summary>
public interface IExtraResourceOwner
{
    void CollectExtraResources(List<object> list);
}
