/// <summary>
/// Association ids that Cup.Init treats specially. Spain's is its country id in the data file. The
/// two English ones, which Cup.Init turns away, match no country of the data file: England itself
/// has domestic cups (CUP_DATA_ID_MAP, CONST_EXTRA_CUP_COUNTRY_CODES) and sets them up like any
/// other country.
/// </summary>
public enum AssociationID
{
	ENGLISH_FOOTBALL_ASSOCIATION = 998,
	ENGLISH_PREMIER_LEAGUE = 999,
	SPAIN_FOOTBALL_ASSOCIATION = 7
}
