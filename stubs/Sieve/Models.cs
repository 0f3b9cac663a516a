// Stand-in for the Sieve package, not served here.
namespace Sieve.Models;

public class SieveOptions { }
public interface IFilterTerm { }
public interface ISortTerm { }
public class FilterTerm : IFilterTerm { }
public class SortTerm : ISortTerm { }

/// <summary>
/// Unlike Sieve's model, this stub has no Page or PageSize.
/// </summary>
public class SieveModel<TFilterTerm, TSortTerm>
{
    public string Filters { get; set; }

    public string Sorts { get; set; }
}

public class SieveModel : SieveModel<FilterTerm, SortTerm> { }
