// The key filters of src/Scripts/KeyFilters.js, run as the page's inputs call them.
const test = require('node:test');
const assert = require('node:assert');
const vm = require('node:vm');
const fs = require('node:fs');

const page = { window: {} };
vm.runInNewContext(fs.readFileSync(`${__dirname}/../src/Scripts/KeyFilters.js`, 'utf8'), page);

// Presses each key in a box holding value, the caret at its end; tells for each whether it got through
function press(filter, keys, value = '') {
    return keys.map(key => {
        let blocked = false;
        page.window.event = { key, target: { value, selectionStart: value.length, selectionEnd: value.length }, preventDefault: () => { blocked = true; } };
        filter(page.window.event);
        return !blocked;
    });
}

test('each key filter lets through only the keys its name says', () => {
    for (const digitsOnly of [e => page.IntegerOnly(e, e.target), page.Text_NumKeyPressIPO]) {
        assert.deepStrictEqual(press(digitsOnly, ['7', 'a', '.', 'Backspace']), [true, false, false, true]);
    }
    for (const price of [e => page.NumDeciKeyPressIPO(e, '2'), e => page.validatePrice(e, e.target)]) {
        assert.deepStrictEqual(press(price, ['5', '.', 'x', 'ArrowLeft'], '12'), [true, true, false, true]);
        assert.deepStrictEqual(press(price, ['4', '.'], '12.3'), [true, false]);
        assert.deepStrictEqual(press(price, ['4'], '12.34'), [false]);
    }
    assert.deepStrictEqual(press(page.AlphaNumeric, ['A', '9', '-', ' ', 'Tab']), [true, true, false, false, true]);
    assert.deepStrictEqual(press(page.ValidateScrip, ['M', '7', '&', '-', '.', ' ', '%', '\'']), [true, true, true, true, true, true, false, false]);
});
