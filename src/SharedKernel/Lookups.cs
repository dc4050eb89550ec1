/*
 * Base for lookup tables, holding an English and an Arabic name, plus the string-keyed Position
 * and int-keyed Country lookups.
 */
using System.ComponentModel.DataAnnotations;

namespace SharedKernel.Global.Entities;

public abstract class Lookup
{
    public string Name { get; set; }
    public string Arabic_Name { get; set; }
}

public class Position : Lookup
{
    [Key]
    public string PositionCode { get; set; }
}

public class Country : Lookup
{
    [Key]
    public int CountryCode { get; set; }
}
