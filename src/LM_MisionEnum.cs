/// <summary>
/// Eight mission seasons, numbered from zero in declaration order.
/// </summary>
public enum LM_MisionEnum
{
	Season1,
	Season2,
	Season3,
	Season4,
	Season5,
	Season6,
	Season7,
	Season8}
;
