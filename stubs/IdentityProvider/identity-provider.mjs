// Stand-in identity provider, not a real one. It stands in for the outside sign-in services of the web app (Azure AD,
// an OpenID Connect provider, ADFS) so that its external sign-in runs on this machine: OpenID Connect (the settings
// sections OpenIDConnect and AzureAd) is handed to oidc-provider, WS-Federation (the section ADFS) to wsfed. This file
// signs in the accounts of a file written by whoever runs it, with their password, and issues their claims.
//   node identity-provider.mjs --accounts FILE [--app URL ...] [--port 5239] [--certificates DIR] [--trust]
// FILE: [{"login":"jdoe","password":"...","email":"jdoe@company.example","givenName":"John","surname":"Doe","groups":["Finance"]}]
// --app: the web app's base address (its /signin-oidc, /signout-callback-oidc and /signin-wsfed are the only places
// tokens go), http://localhost:5000 by default. The certificate of localhost (HTTPS, token signing) is made in DIR at
// the first start; --trust adds it to the machine's trusted certificates (update-ca-certificates).
import crypto from 'node:crypto';
import fs from 'node:fs';
import https from 'node:https';
import path from 'node:path';
import { execFileSync } from 'node:child_process';
import { parseArgs } from 'node:util';
import Provider from 'oidc-provider';
import selfsigned from 'selfsigned';
import wsfed from 'wsfed';

const { values: opt } = parseArgs({
  options: {
    accounts: { type: 'string' },
    app: { type: 'string', multiple: true, default: ['http://localhost:5000'] },
    port: { type: 'string', default: '5239' },
    tenant: { type: 'string', default: 'calrevik' },
    'client-id': { type: 'string', default: 'calrevik' },
    'client-secret': { type: 'string', default: 'calrevik-stand-in-secret' },
    certificates: { type: 'string', default: path.join(import.meta.dirname, 'certificate') },
    trust: { type: 'boolean', default: false },
  },
});
if (!opt.accounts) throw new Error('--accounts FILE is required');
const apps = opt.app.map((a) => a.replace(/\/+$/, ''));
const base = `https://localhost:${opt.port}`;
const escape = (s) => String(s ?? '').replace(/[&<>"']/g, (c) => `&#${c.charCodeAt(0)};`);

// The accounts file is read at each sign-in, so an edit needs no restart.
const accounts = () => JSON.parse(fs.readFileSync(opt.accounts, 'utf8'));
const accountOf = (login) => accounts().find((a) => a.login === login);
const checkPassword = (login, password) => {
  const account = accounts().find((a) => (a.login === login || a.email === login) && a.password === password);
  return account?.login;
};

// The certificate of localhost: the HTTPS certificate, and its key signs the tokens.
const certFile = path.join(opt.certificates, 'localhost.crt');
const keyFile = path.join(opt.certificates, 'localhost.key');
if (!fs.existsSync(certFile) || !fs.existsSync(keyFile)) {
  const pems = await selfsigned.generate([{ name: 'commonName', value: 'localhost' }], { keySize: 2048, algorithm: 'sha256' });
  fs.mkdirSync(opt.certificates, { recursive: true });
  fs.writeFileSync(keyFile, pems.private, { mode: 0o600 });
  fs.writeFileSync(certFile, pems.cert);
}
const cert = fs.readFileSync(certFile, 'utf8');
const key = fs.readFileSync(keyFile, 'utf8');
if (opt.trust) {
  fs.copyFileSync(certFile, '/usr/local/share/ca-certificates/calrevik-identity-provider.crt');
  execFileSync('update-ca-certificates', { stdio: 'inherit' });
}

const page = (title, body) => `<!DOCTYPE html><html><head><meta charset="utf-8"><title>${escape(title)}</title></head>
<body><h1>${escape(title)}</h1>${body}</body></html>`;
const loginForm = (action, message) => page('Stand-in identity provider: sign in', `${message ? `<p class="error">${escape(message)}</p>` : ''}
<form method="post" action="${escape(action)}">
<label>Login or e-mail <input name="login" autofocus></label>
<label>Password <input name="password" type="password"></label>
<button type="submit">Sign in</button></form>`);

const readForm = async (req) => {
  let body = '';
  for await (const chunk of req) body += chunk;
  return Object.fromEntries(new URLSearchParams(body));
};
const send = (res, status, body, headers = {}) => {
  res.writeHead(status, { 'Content-Type': 'text/html; charset=utf-8', ...headers });
  res.end(body);
};

// OpenID Connect: one client, the web app; its authority is the issuer, as Azure AD's is {Instance}{TenantId}/v2.0.
const issuerPath = `/${opt.tenant}/v2.0`;
const signingKey = { ...crypto.createPrivateKey(key).export({ format: 'jwk' }), kid: 'localhost', use: 'sig', alg: 'RS256' };
const provider = new Provider(base + issuerPath, {
  clients: [{
    client_id: opt['client-id'],
    client_secret: opt['client-secret'],
    redirect_uris: apps.map((a) => `${a}/signin-oidc`),
    post_logout_redirect_uris: apps.map((a) => `${a}/signout-callback-oidc`),
    response_types: ['code', 'id_token'],
    grant_types: ['authorization_code', 'implicit'],
    token_endpoint_auth_method: 'client_secret_post',
  }],
  jwks: { keys: [signingKey] },
  cookies: { keys: [crypto.randomBytes(32).toString('hex')] },
  responseTypes: ['code', 'id_token', 'none'],
  // The claims the app reads (e-mail, names, groups) go in the ID token as well as in the user info. As Azure AD
  // does, the user name (preferred_username) is the e-mail address and the groups come with every token.
  conformIdTokenClaims: false,
  claims: {
    openid: ['sub', 'tid', 'ver', 'groups'],
    email: ['email', 'email_verified'],
    profile: ['name', 'given_name', 'family_name', 'preferred_username'],
  },
  findAccount: (ctx, login) => {
    const a = accountOf(login);
    return a && {
      accountId: a.login,
      claims: () => ({
        sub: a.login, tid: opt.tenant, ver: '2.0', email: a.email, email_verified: true,
        name: [a.givenName, a.surname].filter(Boolean).join(' ') || a.login, given_name: a.givenName, family_name: a.surname,
        preferred_username: a.email, groups: a.groups ?? [],
      }),
    };
  },
  // The web app is the one client: what it asks for is granted without a consent page.
  loadExistingGrant: async (ctx) => {
    const grant = new ctx.oidc.provider.Grant({ clientId: ctx.oidc.client.clientId, accountId: ctx.oidc.session.accountId });
    grant.addOIDCScope([...ctx.oidc.requestParamScopes].join(' '));
    await grant.save();
    return grant;
  },
  interactions: { url: (ctx, interaction) => `/interaction/${interaction.uid}` },
  features: {
    devInteractions: { enabled: false },
    rpInitiatedLogout: {
      logoutSource: (ctx, form) => {
        ctx.body = page('Stand-in identity provider: sign out', form.replace('</form>',
          '<input type="hidden" name="logout" value="yes"><button type="submit">Sign out</button></form>')
          + '<script>document.forms[0].submit()</script>');
      },
      postLogoutSuccessSource: (ctx) => { ctx.body = page('Stand-in identity provider: signed out', ''); },
    },
  },
});
// The implicit flow (Azure AD's id_token answer) to the app on http://localhost, which oidc-provider refuses by default.
const { invalidate } = provider.Client.Schema.prototype;
provider.Client.Schema.prototype.invalidate = function (message, code) {
  if (code === 'implicit-force-https' || code === 'implicit-forbid-localhost') return;
  invalidate.call(this, message, code);
};
const oidc = provider.callback();

const interaction = async (req, res, uid) => {
  const details = await provider.interactionDetails(req, res);
  if (details.uid !== uid) return send(res, 400, page('Unknown sign-in', ''));
  if (req.method === 'GET') return send(res, 200, loginForm(`/interaction/${uid}`));
  const form = await readForm(req);
  const login = checkPassword(form.login, form.password);
  if (!login) return send(res, 200, loginForm(`/interaction/${uid}`, 'Wrong login or password.'));
  await provider.interactionFinished(req, res, { login: { accountId: login } }, { mergeWithLastSubmission: false });
};

// WS-Federation (ADFS): the passive endpoint /adfs/ls signs in (wa=wsignin1.0) and out (wa=wsignout1.0); sessions
// are kept here, by a cookie.
const sessions = new Map();
const toApp = (url) => typeof url === 'string' && apps.some((a) => url === a || url.startsWith(`${a}/`));
const wsfedIssuer = `${base}/adfs/services/trust`;
const claimTypes = {
  name: 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/name',
  email: 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/emailaddress',
  givenName: 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/givenname',
  surname: 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/surname',
  upn: 'http://schemas.xmlsoap.org/ws/2005/05/identity/claims/upn',
  groups: 'http://schemas.xmlsoap.org/claims/Group',
};
const signIn = wsfed.auth({
  issuer: wsfedIssuer,
  cert,
  key,
  getPostURL: (wtrealm, wreply, req, callback) => callback(null, toApp(wreply) ? wreply : null),
  getUserFromRequest: (req) => req.user,
  profileMapper: (a) => ({
    getClaims: () => ({
      [claimTypes.name]: a.login, [claimTypes.email]: a.email, [claimTypes.givenName]: a.givenName,
      [claimTypes.surname]: a.surname, [claimTypes.upn]: a.email, [claimTypes.groups]: a.groups ?? [],
    }),
    getNameIdentifier: () => ({ nameIdentifier: a.login }),
  }),
});
const metadata = wsfed.metadata({ issuer: wsfedIssuer, cert, endpointPath: '/adfs/ls' });
// wsfed is written for Express: the few members it uses.
const expressLike = (req, res, url) => {
  req.query = Object.fromEntries(url.searchParams);
  req.protocol = 'https';
  res.set = (name, value) => res.setHeader(name, value);
  res.send = (status, body) => {
    if (typeof status !== 'number') [status, body] = [200, status];
    res.statusCode = status;
    res.end(body === undefined ? '' : String(body));
  };
};
const sessionOf = (req) => /(?:^|;\s*)wsfed_session=([^;]+)/.exec(req.headers.cookie ?? '')?.[1];

const adfs = async (req, res, url) => {
  const sid = sessionOf(req);
  const wa = url.searchParams.get('wa');
  if (wa === 'wsignout1.0' || wa === 'wsignoutcleanup1.0') {
    sessions.delete(sid);
    const wreply = url.searchParams.get('wreply');
    const cookie = 'wsfed_session=; Path=/adfs; Max-Age=0; Secure; HttpOnly';
    if (toApp(wreply)) return send(res, 302, '', { Location: wreply, 'Set-Cookie': cookie });
    return send(res, 200, page('Stand-in identity provider: signed out', ''), { 'Set-Cookie': cookie });
  }
  if (wa !== 'wsignin1.0') return send(res, 400, page('Unknown WS-Federation action', ''));
  if (req.method === 'POST') {
    const form = await readForm(req);
    const login = checkPassword(form.login, form.password);
    if (!login) return send(res, 200, loginForm(url.pathname + url.search, 'Wrong login or password.'));
    const newSid = crypto.randomUUID();
    sessions.set(newSid, login);
    return send(res, 302, '', { Location: url.pathname + url.search, 'Set-Cookie': `wsfed_session=${newSid}; Path=/adfs; Secure; HttpOnly; SameSite=Lax` });
  }
  const account = sessions.has(sid) && accountOf(sessions.get(sid));
  if (!account) return send(res, 200, loginForm(url.pathname + url.search));
  expressLike(req, res, url);
  req.user = account;
  signIn(req, res, (err) => send(res, 400, page('WS-Federation error', `<p>${escape(err?.message)}</p>`)));
};

https.createServer({ cert, key }, async (req, res) => {
  const url = new URL(req.url, base);
  try {
    if (url.pathname === issuerPath || url.pathname.startsWith(`${issuerPath}/`)) {
      // The app's handler (ASP.NET Core's) sends no id_token_hint once the app has replaced the cookie that held the
      // ID token: the sign-out then names the one client, so that it may return to the app's post-logout address.
      const q = url.searchParams;
      if (url.pathname === `${issuerPath}/session/end` && q.has('post_logout_redirect_uri') && !q.has('id_token_hint') && !q.has('client_id')) {
        q.set('client_id', opt['client-id']);
        req.url = url.pathname + url.search;
      }
      // Mounted as Express mounts it: oidc-provider finds its mount path from originalUrl.
      req.originalUrl = req.url;
      req.url = req.url.slice(issuerPath.length) || '/';
      return oidc(req, res);
    }
    const uid = /^\/interaction\/([^/]+)$/.exec(url.pathname)?.[1];
    if (uid) return await interaction(req, res, uid);
    if (url.pathname === '/adfs/ls') return await adfs(req, res, url);
    if (url.pathname === '/FederationMetadata/2007-06/FederationMetadata.xml') {
      expressLike(req, res, url);
      return metadata(req, res);
    }
    send(res, 404, page('Not found', ''));
  } catch (err) {
    console.error(err);
    if (!res.headersSent) send(res, 500, page('Error', `<p>${escape(err.message)}</p>`));
  }
}).listen(Number(opt.port), 'localhost', () => {
  console.log(`Stand-in identity provider on ${base}: OpenID Connect issuer ${base}${issuerPath}, WS-Federation metadata `
    + `${base}/FederationMetadata/2007-06/FederationMetadata.xml; accounts of ${opt.accounts}; app ${apps.join(', ')}`);
});
