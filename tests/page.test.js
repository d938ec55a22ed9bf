// The Add Transaction page through the real site (./run.sh start): each request posts back as a browser does.
const test = require('node:test');
const assert = require('node:assert');
const { execSync } = require('node:child_process');

const PAGE_URL = process.env.PAGE_URL || 'http://127.0.0.1:8080/PMS/frmAddTransaction.aspx';

// Sends the page's form back with the given fields (the clicked control among them), or opens it afresh.
async function postBack(page, fields) {
    let body;
    if (fields) {
        body = new URLSearchParams();
        for (const [, attrs] of page.html.matchAll(/<input ([^>]*)>/g)) {
            const attr = name => (attrs.match(new RegExp(`\\b${name}="([^"]*)"`)) || [])[1];
            if (attr('name') && !/submit|image/.test(attr('type'))) body.set(attr('name'), attr('value') || '');
        }
        for (const [, attrs, options] of page.html.matchAll(/<select ([^>]*)>([\s\S]*?)<\/select>/g)) {
            const value = (options.match(/selected="selected" value="([^"]*)"/) || options.match(/value="([^"]*)"/) || [])[1];
            if (!/disabled/.test(attrs) && value !== undefined) body.set(attrs.match(/name="([^"]*)"/)[1], value);
        }
        for (const [name, value] of Object.entries(fields)) body.set(name, value);
    }
    const response = await fetch(PAGE_URL, { method: body ? 'POST' : 'GET', body, redirect: 'manual', headers: { cookie: page.cookie || '' } });
    page.cookie = (response.headers.get('set-cookie') || page.cookie || '').split(';')[0];
    page.html = await response.text();
    return response.status === 302 ? postBack(page) : page;
}

function search(page, fields) {
    return postBack(page, { btnSymbol: 'Search', ddlExch: 'NSE', txtSymbol: '', txtSeries: '', txtTokenNo: '', txtSecurityName: '', ...fields });
}

const symbols = page => [...page.html.matchAll(/lnkGrdSymbol[^>]*>([^<]+)<\/a>/g)].map(m => m[1]);
const scrips = page => [...page.html.matchAll(/value="([^"]*)" name="gvTransactions\$(ctl\d+)\$txtScrip"/g)].map(m => `${m[2]}:${m[1]}`);
const message = page => page.html.match(/id="lblTranError"[^>]*>([^<]*)/)[1];
const pick = (page, item) => postBack(page, { __EVENTTARGET: `dgSymbol$${item}$lnkGrdSymbol` });
const sql = query => execSync(`mysql -N PMS -e "${query}"`).toString().trim();

async function submitRow(symbol, quantity, price, type, date) {
    const page = await pick(await search(await postBack({}), { txtSymbol: symbol }), 'ctl01');
    return postBack(page, { btnSubmit: 'Submit', 'gvTransactions$ctl02$txtTradeQty': quantity, 'gvTransactions$ctl02$txtTradePrice': price,
        'gvTransactions$ctl02$ddlTransactionType': type, 'gvTransactions$ctl02$dtDate': date });
}

test('opening the page shows the search form and keeps the transaction grid hidden', async () => {
    const page = await postBack({});
    assert.match(page.html, /id="txtSymbol"/);
    assert.doesNotMatch(page.html, /id="gvTransactions"|id="dgSymbol"|id="btnSubmit"/);
});

test('a search hands the exchange and filters to the lookup', async () => {
    const page = await search(await postBack({}), { txtSymbol: 'REL' });
    assert.deepStrictEqual(symbols(page), ['RELCAPITAL', 'RELIANCE', 'RELINFRA']);
    assert.match(page.html, /<td>NSE<\/td><td>EQUITIES<\/td>/);
    assert.doesNotMatch(page.html, /No records found|<span>1<\/span>/);
    await search(page, { ddlExch: 'BSE', txtSeries: 'a', txtSecurityName: 'consultancy' });
    assert.deepStrictEqual(symbols(page), ['TCS']);
    assert.match(page.html, /<td>BSE<\/td>/);
    await search(page, { txtTokenNo: '999' });
    assert.deepStrictEqual(symbols(page), []);
    assert.match(page.html, /No records found/);
});

test('more than ten matches page by ten', async () => {
    const page = await search(await postBack({}), {});
    assert.strictEqual(symbols(page).length, 10);
    await postBack(page, { __EVENTTARGET: page.html.match(/__doPostBack\(&#39;([^&]*)&#39;,&#39;&#39;\)">2</)[1] });
    assert.deepStrictEqual(symbols(page), ['TATAMOTORS', 'TATASTEEL', 'TCS']);
});

test('a picked scrip fills the next free row, up to five', async () => {
    const page = await search(await postBack({}), { txtSymbol: 'RELI' });
    await pick(page, 'ctl01');
    assert.deepStrictEqual(scrips(page), ['ctl02:RELIANCE EQ']);
    assert.match(page.html, /<td class="hide">1<\/td><td class="hide">2885<\/td>/);
    assert.match(page.html, /<option selected="selected" value="1">Long Term<\/option>/);
    for (let i = 0; i < 4; i++) await pick(page, 'ctl02');
    assert.strictEqual(message(page), '');
    await pick(page, 'ctl02');
    assert.strictEqual(scrips(page).length, 5);
    assert.strictEqual(message(page), 'Cannot add more than 5 transactions');
});

test('a removed row goes, and the next pick takes its slot', async () => {
    const page = await pick(await pick(await search(await postBack({}), { txtSymbol: 'RELI' }), 'ctl01'), 'ctl01');
    await postBack(page, { 'gvTransactions$ctl02$lnkDel.x': '1', 'gvTransactions$ctl02$lnkDel.y': '1' });
    assert.deepStrictEqual(scrips(page), ['ctl03:RELIANCE EQ']);
    await pick(page, 'ctl02');
    assert.deepStrictEqual(scrips(page), ['ctl02:RELINFRA EQ', 'ctl03:RELIANCE EQ']);
});

test('submit stores each row with its date, and refuses a sell beyond the holding', async () => {
    execSync(`mysql < ${__dirname}/../src/PMS.sql`);
    let page = await submitRow('RELIANCE', '10', '2450.50', '1', '05-11-2026');
    assert.strictEqual(message(page), '1 Transaction added successfully.');
    assert.strictEqual(sql('SELECT nMarketSegmentId, nToken, nTransType, nQuantity, dPrice, dtTransactionDate, sScripDesc FROM tblTransaction'),
        '1\t2885\t1\t10\t2450.50\t2026-11-05\tRELIANCE EQ');
    page = await submitRow('RELIANCE', '11', '2500', '2', '06-11-2026');
    assert.match(page.html, /alert\('Sell quantity greater than available Quantity for:\\nRELIANCE EQ\\n'\)/);
    assert.strictEqual(message(page), '');
    page = await submitRow('RELIANCE', '10', '2500', '2', '06-11-2026');
    assert.strictEqual(message(page), '1 Transaction added successfully.');
    assert.strictEqual(sql('CALL stp_PMSGetBuyQuantity(1, 1, 2885)'), '0');
});

test('two rows are counted as Transactions, and a row that fails saves neither', async () => {
    const page = await pick(await pick(await search(await postBack({}), { txtSymbol: 'TCS' }), 'ctl01'), 'ctl01');
    const rows = { btnSubmit: 'Submit', 'gvTransactions$ctl02$txtTradeQty': '1', 'gvTransactions$ctl02$txtTradePrice': '3000', 'gvTransactions$ctl03$txtTradeQty': '2' };
    const stored = sql('SELECT COUNT(*) FROM tblTransaction');
    await postBack(page, { ...rows, 'gvTransactions$ctl03$txtTradePrice': '' });
    assert.strictEqual(message(page), 'Transactions could not be added.');
    assert.strictEqual(sql('SELECT COUNT(*) FROM tblTransaction'), stored);
    assert.strictEqual(scrips(page).length, 2);
    await postBack(page, { ...rows, 'gvTransactions$ctl03$txtTradePrice': '3100' });
    assert.strictEqual(message(page), '2 Transactions added successfully.');
});

test('clear starts the page afresh', async () => {
    const page = await pick(await search(await postBack({}), { txtSymbol: 'TCS' }), 'ctl01');
    await postBack(page, { btnClear: 'Clear' });
    assert.doesNotMatch(page.html, /id="gvTransactions"|id="dgSymbol"|TCS/);
});
