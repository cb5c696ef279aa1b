// Stand-in for the Power BI service that Documentation > Visualization calls (a plain local program, Node.js):
// the sign-in token endpoint (an OAuth password-grant form post) and the Power BI REST API of reports
// (the reports of a workspace, one report, an embed token), with a page per report as its embed URL.
//   node powerbi-service.js --port 5090 --file reports.json --username U --password P --client-id C --client-secret S
// (--port 0: a free port, named on the first line it writes).
// The file, written by whoever runs it, holds the workspaces and their reports:
//   {"workspaces":[{"id":"<guid>","reports":[{"id":"<guid>","name":"Sales","datasetId":"<guid>"}]}]}
'use strict';
const http = require('http');
const fs = require('fs');
const crypto = require('crypto');

const options = {};
for (let i = 2; i < process.argv.length; i += 2) {
    options[process.argv[i].replace(/^--/, '')] = process.argv[i + 1];
}
const issued = new Set();

function send(response, status, body, type) {
    response.writeHead(status, { 'Content-Type': type || 'application/json; charset=utf-8' });
    response.end(type ? body : JSON.stringify(body));
}

function escape(text) {
    return String(text).replace(/[&<>"']/g, c => '&#' + c.charCodeAt(0) + ';');
}

// The file is read on each call, so changes to it show without a restart.
function findReports(workspaceId) {
    const workspaces = JSON.parse(fs.readFileSync(options.file, 'utf8')).workspaces || [];
    const workspace = workspaces.find(w => String(w.id).toLowerCase() === workspaceId.toLowerCase());
    return workspace && (workspace.reports || []);
}

function asReport(base, workspaceId, report) {
    return {
        id: report.id,
        name: report.name,
        datasetId: report.datasetId,
        embedUrl: `${base}/reportEmbed?reportId=${encodeURIComponent(report.id)}&groupId=${encodeURIComponent(workspaceId)}`
    };
}

// grant_type=password: a token when the user, password, client id and secret are those the program was started with.
function token(form, response) {
    if (form.get('grant_type') !== 'password') {
        return send(response, 400, { error: 'unsupported_grant_type', error_description: 'Only the password grant is served.' });
    }
    if (form.get('username') !== options.username || form.get('password') !== options.password) {
        return send(response, 400, { error: 'invalid_grant', error_description: 'Wrong user name or password.' });
    }
    if (form.get('client_id') !== options['client-id'] || form.get('client_secret') !== options['client-secret']) {
        return send(response, 401, { error: 'invalid_client', error_description: 'Wrong client id or secret.' });
    }
    const accessToken = crypto.randomBytes(24).toString('hex');
    issued.add(accessToken);
    send(response, 200, { token_type: 'Bearer', expires_in: '3600', resource: form.get('resource'), access_token: accessToken });
}

function api(request, response, url, body) {
    const bearer = /^Bearer (.+)$/.exec(request.headers.authorization || '');
    if (!bearer || !issued.has(bearer[1])) {
        return send(response, 401, { error: { code: 'TokenExpired', message: 'No valid access token.' } });
    }
    const path = /^\/v1\.0\/myorg\/groups\/([^/]+)\/reports(?:\/([^/]+)(\/GenerateToken)?)?\/?$/i.exec(url.pathname);
    const reports = path && findReports(decodeURIComponent(path[1]));
    if (!reports) {
        return send(response, 404, { error: { code: 'PowerBIEntityNotFound' } });
    }
    const base = `http://${request.headers.host}`;
    const workspaceId = decodeURIComponent(path[1]);
    if (!path[2] && request.method === 'GET') {
        return send(response, 200, { '@odata.context': `${base}/v1.0/myorg/groups/${workspaceId}/$metadata#reports`, value: reports.map(r => asReport(base, workspaceId, r)) });
    }
    const report = path[2] && reports.find(r => String(r.id).toLowerCase() === decodeURIComponent(path[2]).toLowerCase());
    if (!report) {
        return send(response, 404, { error: { code: 'PowerBIEntityNotFound' } });
    }
    if (!path[3] && request.method === 'GET') {
        return send(response, 200, asReport(base, workspaceId, report));
    }
    if (path[3] && request.method === 'POST') {
        const accessLevel = (JSON.parse(body || '{}').accessLevel || '').toLowerCase();
        if (!['view', 'edit', 'create'].includes(accessLevel)) {
            return send(response, 400, { error: { code: 'InvalidRequest', message: 'accessLevel must be View, Edit or Create.' } });
        }
        return send(response, 200, {
            token: crypto.randomBytes(32).toString('base64'),
            tokenId: crypto.randomUUID(),
            expiration: new Date(Date.now() + 3600 * 1000).toISOString()
        });
    }
    send(response, 405, { error: { code: 'MethodNotAllowed' } });
}

// The embed URL's page: names the report of the file.
function embedPage(response, url) {
    const workspaceId = url.searchParams.get('groupId') || '';
    const report = (findReports(workspaceId) || []).find(r => String(r.id).toLowerCase() === (url.searchParams.get('reportId') || '').toLowerCase());
    if (!report) {
        return send(response, 404, '<!DOCTYPE html><title>Report not found</title><p>Report not found.</p>', 'text/html; charset=utf-8');
    }
    send(response, 200, `<!DOCTYPE html><title>${escape(report.name)}</title><h1>${escape(report.name)}</h1>` +
        `<p>Power BI report ${escape(report.id)} of workspace ${escape(workspaceId)}, dataset ${escape(report.datasetId)} (local stand-in).</p>`,
        'text/html; charset=utf-8');
}

const server = http.createServer((request, response) => {
    let body = '';
    request.on('data', chunk => { body += chunk; });
    request.on('end', () => {
        const url = new URL(request.url, 'http://localhost');
        try {
            if (request.method === 'POST' && /\/oauth2\/token\/?$/i.test(url.pathname)) {
                token(new URLSearchParams(body), response);
            } else if (url.pathname.toLowerCase().startsWith('/v1.0/')) {
                api(request, response, url, body);
            } else if (url.pathname.toLowerCase() === '/reportembed') {
                embedPage(response, url);
            } else {
                send(response, 404, { error: { code: 'NotFound' } });
            }
        } catch (e) {
            send(response, 500, { error: { code: 'InternalError', message: e.message } });
        }
    });
});
server.listen(Number(options.port), 'localhost', () => console.log(`Power BI stand-in on http://localhost:${server.address().port}/`));
