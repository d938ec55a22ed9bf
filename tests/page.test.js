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

test('a search lists the matching scrips', async () => {
    const page = await search(await postBack({}), { txtSymbol: 'REL' });
    const symbols = [...page.html.matchAll(/lnkGrdSymbol[^>]*>([^<]+)<\/a>/g)].map(m => m[1]);
    assert.deepStrictEqual(symbols, ['RELCAPITAL', 'RELIANCE', 'RELINFRA']);
    assert.match(page.html, /<td>NSE<\/td>/);
});
