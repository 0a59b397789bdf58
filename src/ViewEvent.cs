/*
 * Event keys raised by the in-app purchase popup for a product's buy button and for closing.
 */
using Navigation;

public enum ViewEvent
{
	INAPP_POPUP_PRODUCT_ROW_PRESS_BUY_BUTTON,
	INAPP_POPUP_PRESS_CLOSE_BUTTON
}
