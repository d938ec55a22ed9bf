// Key filters that the PMS pages' inputs call on key press: each lets through only the keys its name says.
// Control keys (backspace, tab, arrows) pass. A blocked key is stopped here, and false is returned as well
// for the inputs that call a filter as "return F(...)".

// Lets the key through when the box's value, with the key typed in, still matches rePattern
function KeyMatches(e, rePattern) {
    e = e || window.event;
    var ctl = e.target || e.srcElement;
    if (e.key.length > 1) return true;
    var strValue = ctl.value.slice(0, ctl.selectionStart) + e.key + ctl.value.slice(ctl.selectionEnd);
    if (rePattern.test(strValue)) return true;
    e.preventDefault();
    return false;
}

// Letters, digits, space, '&', '-' and '.': the characters of a scrip symbol or company name
function ValidateScrip() {
    return KeyMatches(window.event, /^[A-Za-z0-9 &.\-]*$/);
}

function AlphaNumeric() {
    KeyMatches(window.event, /^[A-Za-z0-9]*$/);
}

function IntegerOnly(e, ctl) {
    KeyMatches(e, /^\d*$/);
}

function Text_NumKeyPressIPO(e) {
    return KeyMatches(e, /^\d*$/);
}

// Digits and one decimal point, with at most nDecimals decimals
function NumDeciKeyPressIPO(e, nDecimals) {
    return KeyMatches(e, new RegExp("^\\d*(\\.\\d{0," + nDecimals + "})?$"));
}

function validatePrice(e, ctl) {
    NumDeciKeyPressIPO(e, 2);
}
