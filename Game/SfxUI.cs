public enum SfxUI
{
	ClickDefault, ClickClose
}
