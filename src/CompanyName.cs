/// <summary>
/// Company identifiers, with None as the zero default and eleven named members.
/// </summary>
public enum CompanyName
{
	None,
	cchl,
	ccsk,
	hs,
	jfh,
	lyt,
	sns,
	szlh,
	yly,
	zjld,
	zyhl,
	zytd
}
